/*
 * Holds shared format strings and separator characters. It also has helpers that turn digit
 * strings into DateTime values, amounts into Chinese numeral text, and rates into percent strings.
 * The date parsers read fields by position and fall back to defaults for missing or unparsable
 * fields. When the combined fields make an invalid date, they return a fallback value instead of
 * throwing. A shared case-insensitive string comparer is exposed as well.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zalrilia.PC.Common.Helpers
{
    public static class FormatHelper
    {
        /// <summary>
        /// A single stateless instance, shared by every caller through StringEqualityComparer.
        /// </summary>
        private static OrdinalIgnoreCaseStringEqualityComparer stringEqualityComparer = new OrdinalIgnoreCaseStringEqualityComparer();
        /// <summary>
        /// 日期字符
        /// </summary>
        public const string DateFormat = "yyyy/MM/dd";

        public const string DateFormat2 = "yyyyMMdd";

        public const string DateFormat3 = "MM/dd";
        /// <summary>
        /// 日期时间字符
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        public const string DateTimeFormat2 = "yyyy-MM-dd HH:mm:ss.fff";

        public const string DateTimeFormat3 = "yyyyMMddHHmmss";
        /// <summary>
        /// 一级分隔符
        /// </summary>
        public const char Level1SplitChar = ',';
        /// <summary>
        /// 二级分隔符
        /// </summary>
        public const char Level2SplitChar = '_';
        /// <summary>
        /// 三级分隔符
        /// </summary>
        public const char Level3SplitChar = ':';
        /// <summary>
        /// 数字字符
        /// </summary>
        public const string NumberFormat = "f2";

        public const string NumberFormat2 = "f0";

        /// <summary>
        /// Used as a template: string.Format(NumberDecimalFormat, 3) gives "f3", a fixed-point
        /// format with three decimals.
        /// </summary>
        public const string NumberDecimalFormat = "f{0}";
        /// <summary>
        /// 数字科学计数法
        /// </summary>
        public const string NumberNotationFormat = "0.000E+00";
        /// <summary>
        /// 百分比字符
        /// </summary>
        public const string PercentFormat = "p2";

        public const string PercentFormat2 = "#0.00";

        public const string PercentFormat3 = "p3";
        /// <summary>
        /// 时间字符
        /// </summary>
        public const string TimeFormat = "HH:mm:ss";

        public const string TimeFormat2 = "HHmm";

        public const string TimeFormat3 = "HH:mm";

        public static OrdinalIgnoreCaseStringEqualityComparer StringEqualityComparer 
        {
            get
            {
                return stringEqualityComparer;
            }
        }

        /// <summary>
        /// 以长格式日期时间字符转换日期
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromString(string dateTime)
        {
            // Reads fields as yyyyMMddHHmmss by position: the year from characters 0-3, then two
            // characters each for month, day, hour, minute and second. The defaults are year 1,
            // month 1, day 1 and 00:00:00.
            DateTime time = DateTime.MinValue;
            int year = time.Year;
            int month = time.Month;
            int day = time.Day;
            int hour = 0;
            int minute = 0;
            int second = 0;

            // TryParse stores 0 when it fails, so each failed field is reset to its default. A
            // field is only read when the string reaches its end; for example, length 7 gives year
            // and month but leaves day at 1.
            if ((dateTime.Length >= 4) && !int.TryParse(dateTime.Substring(0, 4), out year))
            {
                year = time.Year;
            }
            if ((dateTime.Length >= 6) && !int.TryParse(dateTime.Substring(4, 2), out month))
            {
                month = time.Month;
            }
            if ((dateTime.Length >= 8) && !int.TryParse(dateTime.Substring(6, 2), out day))
            {
                day = time.Day;
            }
            if ((dateTime.Length >= 10) && !int.TryParse(dateTime.Substring(8, 2), out hour))
            {
                hour = 0;
            }
            if ((dateTime.Length >= 12) && !int.TryParse(dateTime.Substring(10, 2), out minute))
            {
                minute = 0;
            }
            if ((dateTime.Length >= 14) && !int.TryParse(dateTime.Substring(12, 2), out second))
            {
                second = 0;
            }
            // Out-of-range values such as month 13 or hour 25 make the constructor throw, and
            // DateTime.MinValue is returned instead. A null string throws earlier, at Length.
            try
            {
                time = new DateTime(year, month, day, hour, minute, second);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
            return time;
        }

        public static string ConvertToChinese(double x)
        {
            if (x.Equals(0))
                return "零";

            // The custom format puts digits between literal letter markers A to L and ends with
            // two decimal digits tagged B and A. ToString copies the letters unchanged.
            var formatString = x.ToString("#E#D#C#H#E#D#C#G#E#D#C#F#E#D#C#.0B0A");
            // Removes everything before the first nonzero digit after the start or sign. A run of
            // zeros and small markers shrinks to one '0' before a nonzero digit and vanishes
            // before a group marker F-L, '.' or the end. A group marker followed by zeros is kept.
            var formatString2 = Regex.Replace(formatString, "((?<=-|^)[^1-9]*)|((?'z'0)[0A-E]*((?=[1-9])|(?'-z'(?=[F-L\\.]|$))))|((?'b'[F-L])(?'z'0)[0A-L]*((?=[1-9])|(?'-z'(?=[\\.]|$))))", "${b}${z}");
            // Each remaining character indexes the table by its code minus '-'. So '-' takes the
            // first entry, '.' the second, '0' to '9' the digit entries, and A to L the unit
            // entries.
            return Regex.Replace(formatString2, ".", m => "负元空零壹贰叁肆伍陆柒捌玖空空空空空空空分角拾佰仟万亿兆"[m.Value[0] - '-'].ToString());
        }

        public static string ConvertToChinese(decimal x)
        {
            // Unlike the double overload, a negative amount returns "零" here instead of text with
            // a negative sign.
            if (x.Equals(0m) || x < 0)
                return "零";

            var formatString = x.ToString("#E#D#C#H#E#D#C#G#E#D#C#F#E#D#C#.0B0A");
            var formatString2 = Regex.Replace(formatString, "((?<=-|^)[^1-9]*)|((?'z'0)[0A-E]*((?=[1-9])|(?'-z'(?=[F-L\\.]|$))))|((?'b'[F-L])(?'z'0)[0A-L]*((?=[1-9])|(?'-z'(?=[\\.]|$))))", "${b}${z}");
            return Regex.Replace(formatString2, ".", m => "负元空零壹贰叁肆伍陆柒捌玖空空空空空空空分角拾佰仟万亿兆"[m.Value[0] - '-'].ToString());
        }

        /// <summary>
        /// 以短格式日期时间字符转换日期时间
        /// </summary>
        /// <param name="time"></param>
        /// <param name="useNow"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromTimeString(string time, bool useNow)
        {
            // The base date is today at midnight when useNow is true, otherwise DateTime.MinValue
            // (year 1, January 1).
            DateTime now = DateTime.MinValue;
            if (useNow)
            {
                now = DateTime.Now.Date;
            }
            return FromTimeString(now, time);
        }

        /// <summary>
        /// 以短格式日期时间字符转换日期时间
        /// </summary>
        /// <param name="time"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromTimeString(string time, DateTime dateTime)
        {
            return FromTimeString(dateTime, time);
        }

        /// <summary>
        /// 以小数表示百分比转换为有百分号字符表示
        /// </summary>
        /// <param name="rate"></param>
        /// <param name="percentPlus"></param>
        /// <returns></returns>
        public static string RateToString(Decimal rate, bool percentPlus)
        {
            if (percentPlus)
            {
                // The "p2" format multiplies by 100 again, so rate 12.5 becomes 0.125 and prints
                // as 12.50 with a culture-dependent percent sign.
                return (rate / 100M).ToString(PercentFormat, System.Threading.Thread.CurrentThread.CurrentCulture);
            }
            else
            {
                // "#0.00" adds no percent sign: 12.5 prints as "12.50" and 0.5 as "0.50", using
                // the current culture's decimal separator.
                return rate.ToString(PercentFormat2, System.Threading.Thread.CurrentThread.CurrentCulture);
            }
        }



        /// <summary>
        /// Reads HHmmss by position onto value's date; for example, "0930" gives 09:30:00. Missing
        /// or unparsable fields become 0. An invalid time such as "2561" returns value unchanged,
        /// including any time of day it already had.
        /// </summary>
        private static DateTime FromTimeString(DateTime value, string time)
        {
            int hour = 0;
            int minute = 0;
            int second = 0;
            if ((time.Length >= 2) && !int.TryParse(time.Substring(0, 2), out hour))
            {
                hour = 0;
            }
            if ((time.Length >= 4) && !int.TryParse(time.Substring(2, 2), out minute))
            {
                minute = 0;
            }
            if ((time.Length >= 6) && !int.TryParse(time.Substring(4, 2), out second))
            {
                second = 0;
            }
            try
            {
                return new DateTime(value.Year, value.Month, value.Day, hour, minute, second);
            }
            catch
            {
                return value;
            }
        }
    }

    /// <summary>
    /// Equals and GetHashCode agree: "abc" and "ABC" compare equal and hash alike, so the comparer
    /// can serve dictionary and set keys.
    /// </summary>
    public class OrdinalIgnoreCaseStringEqualityComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            // A null argument throws NullReferenceException here, although Equals accepts nulls.
            return obj.ToUpperInvariant().GetHashCode();
        }
    }
}
