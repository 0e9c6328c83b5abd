/*
 * Checks that a login account is non-empty and made only of ASCII letters and digits, and counts
 * the calendar months two dates span, inclusive and in either order.
 */
using System;
using System.Linq;
namespace Zalrilia.PC.Common.Helpers
{
    public class TextValidationHelper
    {
        public static bool VaildLoginAccount(string srt)
        {
            if(!string.IsNullOrEmpty(srt)) {
                foreach(var item in srt.ToArray()) {
                    if(!((item >= 'A' && item <= 'Z') ||
                      (item >= 'a' && item <= 'z') ||
                      (item >= '0' && item <= '9'))) {
                        return false;
                    }
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// 计算两日期之间包括几个月份
        /// </summary>
        public static int DifferMonth(DateTime d1,DateTime d2)
        {
            // Days are ignored: December of one year against January of the next gives 1*12 +
            // (1-12) + 1 = 2, and two dates in the same month give 1.
            DateTime dt1 = d1 > d2 ? d1 : d2;
            DateTime dt2 = d1 > d2 ? d2 : d1;
            int year = dt1.Year - dt2.Year;
            int month = dt1.Month - dt2.Month;
            return year * 12 + month + 1;
        }
    }
}
