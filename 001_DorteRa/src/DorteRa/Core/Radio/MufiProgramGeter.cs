/*
 * Downloads the program script for one Mufi channel over HTTP and turns it into the programs
 * starting on a requested day. Instead of parsing the script as JSON, a regular expression picks
 * out each "key": value pair, and a switch applies them in stream order to the current program:
 * programId starts one, text keys fill it, dow or ymd set the base date, the HHMM keys set times
 * on that base date, and isRecorded closes it. Parse and network failures surface as
 * RadioProgramGeterException; caching is left to the DatabaseRadioProgramGeter base.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace DorteRa.Core.Radio
{
	[Guid("DD374813-A228-4be7-9D55-892729E9E601")]
	[PluginAttribute("Mufi番組",Description="Mufiサービスから番組情報を取得します。")]
	public class MufiProgramGeter : DatabaseRadioProgramGeter
	{
		/// <summary>
		/// Returns the ID chosen in the dialog, or arg unchanged when the dialog is cancelled.
		/// </summary>
		public override string EditRadioStation(IWin32Window dialogOwner, string arg)
		{
			using(MufiDialog dialog = new MufiDialog(this))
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
		/// Finds the program on air at date in that day's list, then in the previous day's list for
		/// programs running past midnight.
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
		protected override RadioProgram[] GetProgramsCore(string id,DateTime date)
		{
			if(string.IsNullOrEmpty(id))
				throw new RadioProgramGeterException("Mufiについての設定が未設定です。");
			// Base date for begin and end times; it keeps its last value across programs and is
			// DateTime.Now until a dow or ymd key is seen.
			DateTime start_date = DateTime.Now;
			try
			{
				using(WebClient client = new WebClient())
				{
					string URL = "http://music.e-onkyo.com/0001/PROGRAM_"+id+".js";
					using(Stream stream = client.OpenRead(URL))
					using(StreamReader reader = new StreamReader(stream,Encoding.UTF8))
					{
						List<RadioProgram> programs = new List<RadioProgram>();

						RadioProgram temp = null;
						// Group 1 is the key and group 2 the raw value: null, a quoted string that
						// may contain backslash-escaped quotes, true, false, or a number.
						string RegexText = @"""([^""]*)""\s*:\s*(null|(?:(?:""[^""\\]*\\)*""[^""]*"")|true|false|[+-]?[\d\.]+)";
						Regex regex = new Regex(RegexText);
						
						foreach(Match match in regex.Matches(reader.ReadToEnd()))
						{
							string TypeString = match.Groups[1].Value;
							switch(TypeString)
							{
								case "programId":
									temp = new RadioProgram();
									break;
								case "isRecorded":
									// A program is kept only when its Begin falls on the requested
									// day, which needs beginHHMM to have come before isRecorded.
									if(temp == null || temp.Begin.Date != date.Date) break;
									programs.Add(temp);
									break;
								case "title":
									if(temp == null) break;
									temp.Title = match.Groups[2].Value.Trim(new char[]{'"'});
									break;
								case "url":
									if(temp == null) break;
									temp.URL = match.Groups[2].Value.Trim(new char[]{'"'});
									// Script strings escape slashes as \/, which would break the
									// URL if left in.
									temp.URL = temp.URL.Replace(@"\/","/");
									break;
								case "comment":
									if(temp == null) break;
									temp.Comment = match.Groups[2].Value.Trim(new char[]{'"'});
									break;
								case "dow":
									if(temp != null)
									{
										int day;
										try{day=int.Parse(match.Groups[2].Value.Trim(new char[]{'"'}));}
										catch(Exception e){throw new RadioProgramGeterException(e);}
										// Maps the day number onto the Sunday-started week of
										// date: for a Wednesday date (DayOfWeek 3) and dow 5,
										// date.Date minus 3 days plus 5 gives that week's Friday.
										start_date = date.Date.AddDays(-(int)date.DayOfWeek).AddDays(day);
									}
									break;
								case "beginHHMM":
									if(temp != null)
									{
										string beginHHMM = match.Groups[2].Value.Trim(new char[]{'"'});
										try
										{
											// The value is read as four digits HHMM; 1930 gives
											// 19:30 on the base date, and a shorter value makes
											// Substring throw, wrapped below.
											int hh = int.Parse(beginHHMM.Substring(0,2));
											int mm = int.Parse(beginHHMM.Substring(2,2));
											temp.Begin = start_date.Date;
											temp.Begin+= new TimeSpan(hh,mm,0);
										}
										catch(Exception e){throw new RadioProgramGeterException(e);}
									}
									break;
								case "endHHMM":
									if(temp != null)
									{
										string endHHMM = match.Groups[2].Value.Trim(new char[]{'"'});
										try
										{
											// An end such as 2500 is past midnight; TimeSpan
											// accepts 25 hours, so End lands on the following day.
											// An end such as 0100 that falls before Begin is moved
											// to the following day too.
											int hh = int.Parse(endHHMM.Substring(0,2));
											int mm = int.Parse(endHHMM.Substring(2,2));
											temp.End = start_date.Date;
											temp.End+= new TimeSpan(hh,mm,0);
											if(temp.End < temp.Begin) temp.End = temp.End.AddDays(1);
										}
										catch(Exception e){throw new RadioProgramGeterException(e);}
									}
									break;
								case "ymd":
									if(temp != null)
									{
										string ymd = match.Groups[2].Value.Trim(new char[]{'"'});
										try
										{
											DateTime d;
											// A parsable yyyyMMdd value overrides any base date
											// set by dow; a value that does not parse is ignored.
											if(DateTime.TryParseExact(ymd,@"yyyyMMdd",null,System.Globalization.DateTimeStyles.None,out d))
											{
												start_date = d;
											}
										}
										catch(Exception e){throw new RadioProgramGeterException(e);}
									}
									break;
							}
						}
						return programs.ToArray();
					}
				}
			}
			catch(WebException e){throw new RadioProgramGeterException(e);}
			catch(IOException e){throw new RadioProgramGeterException(e);}
		}
	}
}
