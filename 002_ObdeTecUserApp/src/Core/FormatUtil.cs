using System;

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
            // Split on '.' assumes the current culture writes a dot; a comma separator always
            // takes the ".00" branch.
            string[] monery = money.ToString().Split('.');
            if (monery.Length > 1)
            {
                // Rounds to two places, e.g. 3.456 gives 3.46; 3.5 stays "3.5".
                return Math.Round(money, 2).ToString();
            }else
                return monery[0]+".00" ;
        }
    }
}
