/*
 * Exercises the generic scheduler in two ways: the next run it computes for a weekly item and the
 * timer it sets ahead of that by both margins, and a real timed run where the three events arrive
 * in order and the item then stops waiting.
 */
using System;
using System.Threading;
using DorteRa.Core;
using Xunit;

namespace Rokuonsan.Tests
{
	public class SchedulerTests
	{
		[Fact]
		public void WeeklyItemRunsOnTheNextFlaggedDay()
		{
			// 曜日指定のアイテムは、次の指定曜日の開始時刻を次回予定にする
			DateTime now = DateTime.Now;
			DateTime target = now.Date.AddDays(3);
			// The target day's flag is the bit at its DayOfWeek number, e.g. Wednesday (3) gives 1
			// << 3 = 8, so only the day three days ahead is flagged.
			DayOfWeekFlag week = (DayOfWeekFlag)(1 << (int)target.DayOfWeek);
			var scheduler = new Scheduler<SchedulerItem>();
			var item = new SchedulerItem(new TimeSpan(1, 30, 0), week) { Enable = true };
			scheduler.Items.Add(item);
			scheduler.Enabled = true;

			Assert.Equal(target.AddHours(1.5), item.Next);
			// タイマーは両マージン分だけ前に掛かる
			Assert.Equal(item.Next - scheduler.Margin - scheduler.SuspendMargin, scheduler.Next);
			Assert.Same(item, scheduler.CurrentSchedulerItem);
			scheduler.Dispose();
		}

		[Fact]
		public void ScheduleFiresThroughEachMarginStage()
		{
			// 予定時刻が来ると SuspendMargin, Margin, Schedule の順にイベントが起き、項目は実行済みになる
			var scheduler = new Scheduler<SchedulerItem>();
			var order = new System.Collections.Generic.List<string>();
			var fired = new ManualResetEvent(false);
			scheduler.SuspendMarginSchedule += (s, e) => order.Add("suspend");
			scheduler.MarginSchedule += (s, e) => order.Add("margin");
			scheduler.Schedule += (s, e) => { order.Add("schedule"); fired.Set(); };
			DateTime begin = DateTime.Now.AddSeconds(2);
			var item = new SchedulerItem(begin.TimeOfDay, begin.Date) { Enable = true };
			scheduler.Items.Add(item);
			scheduler.Enabled = true;

			// Ten seconds bounds the wait, so a scheduler that never fires fails the test instead
			// of hanging it.
			Assert.True(fired.WaitOne(10000));
			Assert.Equal(new[] { "suspend", "margin", "schedule" }, order.ToArray());
			// 実行済みの印は Schedule のイベントの後に付く
			Assert.True(SpinWait.SpinUntil(() => !item.Waiting, 5000));
			scheduler.Dispose();
		}
	}
}
