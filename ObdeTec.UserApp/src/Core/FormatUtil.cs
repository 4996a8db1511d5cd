using System;
using System.Globalization;

namespace ObdeTec.UserApp.Core
{
    public class FormatUtil
    {
        public static String TimeSpanFormat(int m)
        {
            // Pads single digits, e.g. 7 gives "07"; negatives also get a leading zero.
            if (m < 10)
            {
                return "0"+m;
            }
            else
            {
                return m.ToString();
            }
        }
        public static String MoneyFormat(decimal money)
        {
            // Written with the invariant culture, so the split on '.' holds whatever separator
            // the device's culture uses, and the text always has a dot.
            string[] moneyParts = money.ToString(CultureInfo.InvariantCulture).Split('.');
            if (moneyParts.Length > 1)
            {
                // Rounds to two places, e.g. 3.456 gives 3.46; 3.5 gives "3.50".
                return Math.Round(money, 2).ToString("0.00", CultureInfo.InvariantCulture);
            }else
                return moneyParts[0]+".00" ;
        }
    }
}
