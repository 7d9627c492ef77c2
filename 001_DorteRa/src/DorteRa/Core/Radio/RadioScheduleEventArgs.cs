/*
 * Carries one RadioSchedule with a schedule-change event, and declares the matching handler
 * delegate. The constructor throws ArgumentNullException on null, and the setter is private, so
 * the schedule is fixed once the instance exists.
 */
using System;

namespace DorteRa.Core.Radio
{
    /// <summary>
    /// 番組スケジュール変更イベントを表すクラスです。
    /// </summary>
    public class RadioScheduleEventArgs : EventArgs
    {
        /// <summary>
        /// 番組スケジュールを取得します。
        /// </summary>
        public RadioSchedule Schedule
        {
            get;
            private set;
        }

        /// <summary>
        /// RadioScheduleEventArgsクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="schedule">番組スケジュールの指定。</param>
        public RadioScheduleEventArgs(RadioSchedule schedule)
        {
            if (schedule == null)
                throw new ArgumentNullException("schedule");
            this.Schedule = schedule;
        }
    }

    /// <summary>
    /// RadioScheduleEventArgsを受け取るイベントハンドラです。
    /// </summary>
    public delegate void RadioScheduleEventHandler(object sender, RadioScheduleEventArgs e);
}
