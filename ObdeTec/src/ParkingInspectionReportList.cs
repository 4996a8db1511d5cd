using System.Collections.Generic;
using ObdeTec;

namespace ObdeTec
{
    /// <summary>
    /// 停车场报修数据
    /// </summary>
    public class ParkingInspectionReportList
    {
       /// <summary>
       /// 总页数
       /// </summary>
        public int TotalPage { get; set; }

       /// <summary>
       /// 停车场报修数据集合
       /// </summary>
        public List<ParkingInspectionReportInfo> Items { get; set; }
    }
}
