using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorteRa.Core.Radio;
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
				for (int hour = 5; hour < 29; hour++)
					list.Add(new RadioProgram(arg + " " + hour + "時", null, null, null, null, date.Date.AddHours(hour), TimeSpan.FromHours(1)));
				return list.ToArray();
			}
			public RadioProgram GetProgram(string arg, DateTime date)
			{
				return Array.Find(GetPrograms(arg, date), p => p.Begin <= date && date < p.End);
			}
			public string EditRadioStation(IWin32Window dialogOwner, string arg)
			{
				return arg;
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
				DateTime deadline = DateTime.Now.AddSeconds(20);
				do
				{
					Application.DoEvents();
					Thread.Sleep(10);
					programs = ((Dictionary<RadioView.RadioViewStation, List<RadioProgram>>)field.GetValue(window.RadioView))[station];
				} while (programs.Count < 72 && DateTime.Now < deadline);

				Assert.Equal(72, programs.Count);
				RadioProgram first = programs.Find(p => p.Begin == new DateTime(2024, 1, 10, 5, 0, 0));
				Assert.Equal("TBS 5時", first.Title);
				Assert.Same(station, first.Station);
				Assert.Equal(TimeSpan.FromHours(1), first.Time);
				Assert.Equal("試験番組", window.RadioViewModeMenuItems[0].Text);
			}
		}
	}
}
