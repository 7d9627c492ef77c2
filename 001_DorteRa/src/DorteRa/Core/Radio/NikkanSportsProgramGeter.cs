/*
 * Downloads one day of a station's schedule in iCalendar form from a listing service and turns
 * each VEVENT starting on that day into a RadioProgram. The line regex splits every line into
 * name, an optional parameter and a value, and a switch over the name drives a small state
 * machine: VTIMEZONE lines fill a table of named UTC offsets, BEGIN and END bracket the current
 * event, and SUMMARY, DESCRIPTION, DTSTART and DTEND fill it, with times shifted into the local
 * time zone. Network and IO failures become RadioProgramGeterException; results are cached by the
 * DatabaseRadioProgramGeter base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DorteRa.Core.Radio
{
	/// <summary>
	/// 日刊スポーツに対するデータ取得を行います。
	/// </summary>
	[Guid("2AC6D900-B6CF-412b-B61E-6F3E5FD6B3C0")]
	[PluginAttribute("日刊スポーツ番組",Description="日刊スポーツの番組表サービスから番組情報を取得します。")]
	public class NikkanSportsProgramGeter : DatabaseRadioProgramGeter
	{
		/// <summary>
		/// Returns the station ID chosen in the dialog, or arg unchanged when the dialog is
		/// cancelled.
		/// </summary>
		public override string EditRadioStation(IWin32Window dialogOwner,string arg)
		{
			using(NikkanSportsDialog dialog = new NikkanSportsDialog())
			{
				dialog.SelectID = arg;
				if(DialogResult.OK == dialog.ShowDialog(dialogOwner))
				{
					return dialog.SelectID;
				}
				return arg;
			}
		}

		/// <summary>
		/// Searches the day of date and then the previous day, so a program that began before
		/// midnight and is still on air is found.
		/// </summary>
		protected override RadioProgram GetProgramCore(string id, DateTime date)
		{
			RadioProgram[] programs = this.GetPrograms(id,date);
			
			//番組の検索
			foreach(RadioProgram p in programs)
			{
				if(date >= p.Begin && date < p.End)
				{
					return p;
				}
			}
			programs = this.GetPrograms(id,date.AddDays(-1));
			
			//番組の検索
			foreach(RadioProgram p in programs)
			{
				if(date >= p.Begin && date < p.End)
				{
					return p;
				}
			}
			return null;
		}

		protected override RadioProgram[] GetProgramsCore(string id, DateTime date)
		{
			List<RadioProgram> programs = new List<RadioProgram>();
			programs.AddRange(GetNikkanSportsPrograms(id,date));
			return programs.ToArray();
		}
		/// <summary>
		/// Matches one iCalendar line per match: group 1 is the property name, groups 2 and 3 an
		/// optional single parameter such as TZID=name, and group 4 the value, the rest of the line
		/// with its spaces.
		/// </summary>
		private static Regex _nikkanRegex =
				new Regex(@"(^[^\;\:]+)[\;\:](?:([^=\s]+)=([^\:\s]+):)?([^\r\n]+)",
					RegexOptions.Compiled | RegexOptions.Multiline);
		/// <summary>
		/// Requests the whole day, hours 0 to 24, for station id on the day of date, as UTF-8
		/// iCalendar text.
		/// </summary>
		private RadioProgram[] GetNikkanSportsPrograms(string id,DateTime date)
		{
			if(string.IsNullOrEmpty(id))
				throw new RadioProgramGeterException("日刊スポーツ局情報についての設定が未設定です。");
			try
			{
				using(WebClient client = new WebClient())
				{
					string URL = "http://tv.nikkansports.com/tv.php?mode=04&site=007&pageCharSet=UTF8&template=ical&shour=0&lhour=24&station="+id+"&sdate="+date.ToString("yyyyMMdd");
					using(Stream stream = client.OpenRead(URL))
					{
						using(StreamReader reader = new StreamReader(stream,Encoding.UTF8))
						{
							List<RadioProgram> programs = new List<RadioProgram>();

							RadioProgram temp = null;
							// Maps each TZID name to its UTC offset as read from TZOFFSETTO.
							Dictionary<string,TimeSpan> tID = new Dictionary<string,TimeSpan>();
							string TZID = null;

							string icalstr = reader.ReadToEnd();
							Regex regex = _nikkanRegex;
							foreach(Match match in regex.Matches(icalstr))
							{
								string TypeString = match.Groups[1].Value;
								switch(TypeString)
								{
                                    // Remembers the zone name so the next TZOFFSETTO line can be
                                    // stored under it.
                                    case "TZID":
                                        TZID = match.Groups[4].Value;
                                        break;
                                    case "TZOFFSETTO":
                                        if (!string.IsNullOrEmpty(TZID))
                                        {
                                            // Offsets are read as signed HHMM: +0900 parses to
                                            // 900, giving TimeSpan(9, 0, 0); -0330 parses to -330,
                                            // giving -3 hours and -30 minutes.
                                            int offset = int.Parse(match.Groups[4].Value);
                                            try
                                            {
                                                tID[TZID] = new TimeSpan(offset / 100, offset % 100, 0);
                                            }
                                            catch (Exception e) { throw new RadioProgramGeterException(e); }
                                            // Clearing the name means only the first TZOFFSETTO
                                            // after each TZID is kept.
                                            TZID = null;
                                        }
                                        break;
                                    case "BEGIN":
                                        switch (match.Groups[4].ToString())
                                        {
                                            case "VEVENT":
                                                // A new object is made only when none is pending; an
                                                // event skipped at END leaves temp set, and the next
                                                // VEVENT reuses it and overwrites the fields it
                                                // supplies.
                                                if (temp == null) temp = new RadioProgram();
                                                break;
                                        }
                                        break;
                                    case "END":
                                        switch (match.Groups[4].ToString())
                                        {
                                            case "VEVENT":
                                                //対象日付のチェック
                                                if (temp != null && temp.Begin >= date.Date && temp.Begin < date.AddDays(1).Date)
                                                {
                                                    programs.Add(temp);
                                                    temp = null;
                                                }
                                                break;
                                        }
                                        break;
                                    case "SUMMARY":
                                        if (temp == null) break;
                                        temp.Title = match.Groups[4].Value;
                                        break;
                                    case "DESCRIPTION":
                                        if (temp == null) break;
                                        // The DESCRIPTION value is stored as the program URL.
                                        temp.URL = match.Groups[4].Value;
                                        break;
                                    case "DTSTART":
                                        if (temp == null) break;
                                        {
                                            string text = match.Groups[4].Value;
                                            DateTime date_temp;
                                            // Formats are tried from the most to the least
                                            // precise; the first one that parses wins, and a
                                            // date-only value gives midnight.
                                            if (DateTime.TryParseExact(text, @"yyyyMMddTHHmmss'Z'", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMddTHHmmss", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMddTHHmm", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMddTHH", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out date_temp))
                                            {
                                                // A trailing Z marks UTC, so the local offset of the
                                                // current moment is added to get local time.
                                                if (text.EndsWith("Z")) date_temp += TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                                                else if (match.Groups[2].Value == "TZID" && tID.ContainsKey(match.Groups[3].Value))
                                                {
                                                    TimeSpan zone;
                                                    try
                                                    {
                                                        zone = tID[match.Groups[3].Value];
                                                    }
                                                    catch (Exception e) { throw new RadioProgramGeterException(e); }
                                                    // The stored zone offset minus the local offset is
                                                    // the gap to remove: with zone +09:00 and a local
                                                    // offset of +00:00, 9 hours are subtracted; with
                                                    // equal offsets the time is unchanged.
                                                    zone -= TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                                                    date_temp -= zone;
                                                }
                                                temp.Begin = date_temp;
                                            }
                                            else throw new InvalidOperationException("日付文字列を解析できませんでした。");
                                        }
                                        break;
                                    case "DTEND":
                                        if (temp == null) break;
                                        {
                                            string text = match.Groups[4].Value;
                                            DateTime date_temp;
                                            if (DateTime.TryParseExact(text, @"yyyyMMddTHHmmss'Z'", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMddTHHmmss", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMddTHHmm", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMddTHH", null, System.Globalization.DateTimeStyles.None, out date_temp)
                                            || DateTime.TryParseExact(text, @"yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out date_temp))
                                            {
                                                // Same conversion as DTSTART: UTC values shift by
                                                // the current local offset, TZID values by the
                                                // zone's offset minus the local one.
                                                if (text.EndsWith("Z")) date_temp += TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                                                else if (match.Groups[2].Value == "TZID" && tID.ContainsKey(match.Groups[3].Value))
                                                {
                                                    TimeSpan zone;
                                                    try
                                                    {
                                                        zone = tID[match.Groups[3].Value];
                                                    }
                                                    catch (Exception e) { throw new RadioProgramGeterException(e); }
                                                    zone -= TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                                                    date_temp -= zone;
                                                }
                                                temp.End = date_temp;
                                            }
                                            else throw new InvalidOperationException("日付文字列を解析できませんでした。");
                                        }
                                        break;
                                }

                            }


							return programs.ToArray();
						}
					}
				}
			}
			catch(WebException e){throw new RadioProgramGeterException(e);}
			catch(IOException e){throw new RadioProgramGeterException(e);}
		}
	}

}
