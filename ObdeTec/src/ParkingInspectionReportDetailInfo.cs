/*
 * Plain data holder with no logic: two Guid keys, a type string, an item name and a normal flag.
 */
using System;

namespace ObdeTec
{
    public class ParkingInspectionReportDetailInfo
    {
        public Guid Index { get; set; }
        public string Type { get; set; }       
        public Guid ItemId { get; set; }
        public string ItemName { get; set; }
        public bool IsNormal { get; set; }
    }
}
