/*
 * Converts a System.DayOfWeek value to the DayOfWeekFlag member with the same day name.
 */
namespace DorteRa.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    /// <summary>
    /// DayOfWeekにメソッドを追加する
    /// </summary>
    public static class DayOfWeekEx
    {
        /// <summary>
        /// DayOfWeekFlagに変換する
        /// </summary>
        /// <param name="week">変換対象の値</param>
        /// <returns>DayOfWeekFlagの値</returns>
        public static DayOfWeekFlag ToDayOfWeekFlag(this DayOfWeek week)
        {
            // Each of the seven defined days maps to its like-named flag, for example
            // DayOfWeek.Monday to DayOfWeekFlag.Monday. Any other numeric value, such as one cast
            // from 7, falls to the default and throws ArgumentOutOfRangeException.
            switch (week)
            {
                case DayOfWeek.Friday:
                    return DayOfWeekFlag.Friday;
                case DayOfWeek.Monday:
                    return DayOfWeekFlag.Monday;
                case DayOfWeek.Saturday:
                    return DayOfWeekFlag.Saturday;
                case DayOfWeek.Sunday:
                    return DayOfWeekFlag.Sunday;
                case DayOfWeek.Thursday:
                    return DayOfWeekFlag.Thursday;
                case DayOfWeek.Tuesday:
                    return DayOfWeekFlag.Tuesday;
                case DayOfWeek.Wednesday:
                    return DayOfWeekFlag.Wednesday;
                default:
                    throw new ArgumentOutOfRangeException("week");
            }
        }
    }
}
