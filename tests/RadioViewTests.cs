/*
 * Tests the radio programme window using a getter plugin that builds one programme per hour in
 * memory. The first test adds a station and sets the view date. It then polls the view's private
 * programme dictionary until three days are loaded, and finally replaces and re-adds the station.
 * The second test sets a channel's station through the view's edit dialog. It checks that the
 * chosen plugin and option survive SaveSetting and then supply the channel's current programme.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorteRa.Core.Radio;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	public class RadioViewTests
	{
		/// <summary>一日分（5時から翌5時まで一時間ごと）の番組を返す試験用の取得プラグイン。</summary>
		public class DayGeterPlugin : IRadioProgramGeterPlugin
		{
			public string Title { get { return "試験番組"; } }
			public string Description { get { return "試験用"; } }
			public Guid Guid { get { return new Guid("6F1A0C55-2F43-4C1B-9E3D-0A6B1B0C2D11"); } }

			public RadioProgram[] GetPrograms(string arg, DateTime date)
			{
				var list = new List<RadioProgram>();
				// Hours 5 to 28 give 24 programmes, from 5:00 on the given date to 5:00 the next
				// day, because AddHours runs past midnight.
				for (int hour = 5; hour < 29; hour++)
					list.Add(new RadioProgram(arg + " " + hour + "時", null, null, null, null, date.Date.AddHours(hour), TimeSpan.FromHours(1)));
				return list.ToArray();
			}
			public RadioProgram GetProgram(string arg, DateTime date)
			{
				// Moving back five hours finds the broadcast day. For example, 2:00 on the 11th
				// becomes 21:00 on the 10th, whose list has the hour-26 entry starting at 2:00 on
				// the 11th.
				return Array.Find(GetPrograms(arg, date.AddHours(-5)), p => p.Begin <= date && date < p.End);
			}
			public string EditRadioStation(IWin32Window dialogOwner, string arg)
			{
				// When the station has no option yet, the edit yields TBS, which the second test
				// expects as the restored station's option.
				return arg ?? "TBS";
			}
		}

		/// <summary>Form1.ShowRadioWindow と同じ手順で番組表を開き、局の一日分の番組が入ることを確かめる。</summary>
		[Fact]
		public void RadioWindowFillsStationWithADayOfPrograms()
		{
			var plugin = new DayGeterPlugin();
			using (var window = new RadioWindow())
			{
				window.RadioViewModeMenuItems.Add(new RadioWindow.RadioViewModeMenuItem(plugin));
				window.DoubleClickAction = RadioWindow.EnumDoubleClickAction.None;

				var station = new RadioView.MultiOptionRadioViewStation();
				station.Title = "TBSラジオ";
				station.Options.Add(new RadioView.RadioViewStationOption(plugin.Guid, "TBS"));
				station.GeterPluginID = plugin.Guid;
				window.RadioView.Stations.Add(station);
				window.Show();
				window.RadioView.ViewDate = new DateTime(2024, 1, 10);

				// 取得はスレッドプールで、結果は UI スレッドに戻って入る（当日、翌日、前日の順）
				var field = typeof(RadioView).GetField("_programDictionary", BindingFlags.NonPublic | BindingFlags.Instance);
				List<RadioProgram> programs = null;
				// Fetching runs off the UI thread, so DoEvents is pumped and the private
				// dictionary is read until all programmes arrive or 20 seconds pass.
				DateTime deadline = DateTime.Now.AddSeconds(20);
				do
				{
					Application.DoEvents();
					Thread.Sleep(10);
					programs = ((Dictionary<RadioView.RadioViewStation, List<RadioProgram>>)field.GetValue(window.RadioView))[station];
				} while (programs.Count < 72 && DateTime.Now < deadline);

				// 72 is three days of 24 programmes: the view date, the day after and the day
				// before.
				Assert.Equal(72, programs.Count);
				RadioProgram first = programs.Find(p => p.Begin == new DateTime(2024, 1, 10, 5, 0, 0));
				Assert.Equal("TBS 5時", first.Title);
				Assert.Same(station, first.Station);
				Assert.Equal(TimeSpan.FromHours(1), first.Time);
				Assert.Equal("試験番組", window.RadioViewModeMenuItems[0].Text);

				// 局を別の局に置き換えてから、元の局を加え直せる
				var other = new RadioView.MultiOptionRadioViewStation();
				// Assigning through the indexer swaps the station out, and adding the old one back
				// must succeed and keep both in order.
				window.RadioView.Stations[0] = other;
				window.RadioView.Stations.Add(station);
				Assert.Equal(new[] { other, station }, window.RadioView.Stations.ToList());
			}
		}

		/// <summary>番組表モードでチャンネルの局を表示局の編集で決めると、そのモードの取得プラグインがチャンネルの番組の取得元になり、profile の GeterID に残る。</summary>
		[Fact]
		public void StationEditMakesTheModeTheChannelsSource()
		{
			var plugin = new DayGeterPlugin();
			var channel = new RokuonsanChannel("TBSラジオ", TunerModeType.AM, 954000);
			using (var window = new RadioWindow())
			{
				window.RadioViewModeMenuItems.Add(new RadioWindow.RadioViewModeMenuItem(plugin));
				window.RadioView.Stations.Add(channel.Station);
				window.RadioView.SelectedStation = channel.Station;
				Assert.Equal(DialogResult.OK, window.RadioView.ShowEditDialog());
			}
			var restored = new RokuonsanChannel(channel.SaveSetting());
			Assert.Same(plugin, restored.Station.Geter);
			Assert.Equal("TBS", restored.Station.Option);
			// The channel's current programme is filled in the background, so it is polled every
			// 10 ms for up to 20 seconds.
			for (DateTime limit = DateTime.Now.AddSeconds(20); restored.CurrentRadioProgram == null && DateTime.Now < limit; Thread.Sleep(10)) { }
			Assert.StartsWith("TBS ", restored.CurrentRadioProgram.Title);
			Assert.InRange(DateTime.Now, restored.CurrentRadioProgram.Begin, restored.CurrentRadioProgram.End);
		}
	}
}
