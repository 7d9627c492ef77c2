/*
 * Renders a combination of DayOfWeekFlag values as a string with one Japanese day character for
 * each set day.
 */
namespace DorteRa.Core
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// DayOfWeekFlagにメソッドを追加する
    /// </summary>
    public static class DayOfWeekFlagEx
    {
        /// <summary>
        /// 文字列を取得する
        /// </summary>
        /// <param name="week">取得対象の値</param>
        /// <returns>文字列</returns>
        public static string ToStringEx(this DayOfWeekFlag week)
        {
            // Non yields an empty string. So does any value that sets none of the seven day flags,
            // since no branch below then appends anything.
            if (week == DayOfWeekFlag.Non)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // Days are tested from Sunday through Saturday, so the output order is fixed however
            // the flags were combined: Friday | Monday gives "月金".
            if ((week & DayOfWeekFlag.Sunday) == DayOfWeekFlag.Sunday)
            {
                sb.Append("日");
            }

            if ((week & DayOfWeekFlag.Monday) == DayOfWeekFlag.Monday)
            {
                sb.Append("月");
            }

            if ((week & DayOfWeekFlag.Tuesday) == DayOfWeekFlag.Tuesday)
            {
                sb.Append("火");
            }

            if ((week & DayOfWeekFlag.Wednesday) == DayOfWeekFlag.Wednesday)
            {
                sb.Append("水");
            }

            if ((week & DayOfWeekFlag.Thursday) == DayOfWeekFlag.Thursday)
            {
                sb.Append("木");
            }

            if ((week & DayOfWeekFlag.Friday) == DayOfWeekFlag.Friday)
            {
                sb.Append("金");
            }

            if ((week & DayOfWeekFlag.Saturday) == DayOfWeekFlag.Saturday)
            {
                sb.Append("土");
            }

            return sb.ToString();
        }
    }
}
