/*
 * Plain model types for the program guide. A station formats its frequency according to its band.
 * A program derives its day of week and duration from its begin and end times rather than storing
 * them. It formats itself by putting the view-side station's text in front of its time range,
 * title and personality.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace DorteRa.Core.Radio {
	#region MVC-Model
	#region モデル
	public class RadioStation {
		public string Name { get; set; }
		public decimal Freq { get; set; }
		public RadioMode Mode { get; set; }
		public string MufiID { get; set; }
		public int NikkanSportsID { get; set; }

		public RadioStation() {
		}
		/// <summary>
		/// Only a name and the numeric id are known here, so Freq is set to -1, which makes
		/// ToString print a question mark in place of the frequency.
		/// </summary>
		public RadioStation(string name, int nid) {
			if(string.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}
			Name = name;
			MufiID = "";
			Freq = -1;
			NikkanSportsID = nid;
		}
		public RadioStation(string name, decimal freq, RadioMode mode, int nid) {
			if(string.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}
			Name = name;
			MufiID = "";
			Freq = freq;
			Mode = mode;
			NikkanSportsID = nid;
		}
		/// <summary>
		/// Without a numeric id, NikkanSportsID is set to -1.
		/// </summary>
		public RadioStation(string name, decimal freq, RadioMode mode, string mufiId) {
			if(string.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}
			Name = name;
			MufiID = mufiId;
			Freq = freq;
			Mode = mode;
			NikkanSportsID = -1;
		}
		public RadioStation(string name, decimal freq, RadioMode mode, string mufiId, int nid) {
			if(string.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}
			Name = name;
			MufiID = mufiId;
			Freq = freq;
			Mode = mode;
			NikkanSportsID = nid;
		}

		public override string ToString() {
			// Freq is held in base units for AM and FM: 954000 in AM mode prints as 954kHz and
			// 80000000 in FM mode as 80MHz. TV prints Freq unchanged as the channel number.
			if(Freq > 0) {
				switch(Mode) {
				case RadioMode.AM:
					return string.Format("{0}kHz:{1}", Freq / 1000, Name);
				case RadioMode.FM:
					return string.Format("{0}MHz:{1}", Freq / 1000000, Name);
				case RadioMode.TV:
					return string.Format("{0}Ch:{1}", Freq, Name);
				default:
					return  string.Format("{0}:{1}", Freq, Name);
				}
			} else {
				return string.Format("?:{0}", Name);
			}
		}
	}

	public class RadioProgram {
		public string Title { get; set; }
		public string Personality { get; set; }
		public string Comment { get; set; }
		public string URL { get; set; }
		public string Genre { get; set; }
		public string ProgramID { get; set; }
		public RadioView.RadioViewStation Station { get; set; }
		public DateTime Begin { get; set; }
		public DateTime End { get; set; }
		/// <summary>この番組情報をキャッシュしてよい期限。</summary>
		public DateTime ExpirationDate { get; set; }

		public DayOfWeek DayOfWeek {
			get {
				// A program that runs past midnight reports the day on which it begins.
				return Begin.DayOfWeek;
			}
		}
		public TimeSpan Time {
			get {
				// Negative if End precedes Begin, and zero when both are left at their defaults.
				return End - Begin;
			}
		}

		public RadioProgram() {
		}
		public RadioProgram(RadioView.RadioViewStation station){
			Station = station;
		}
		public RadioProgram(string title, string genre, string personality, string comment, string url) {
			Title = title;
			Genre = genre;
			Personality = personality;
			Comment = comment;
			URL = url;
		}
		public RadioProgram(string title, string genre, string personality, string comment, string url, DateTime begin, TimeSpan length)
			: this(title, genre, personality, comment, url) {
			Begin = begin;
			// End is computed once here, so changing Begin later does not move End.
			End = begin + length;
		}

		#region ToString用ロジック

		public override string ToString() {
			StringBuilder builder = new StringBuilder();

			if(Station != null) {
				builder.Append(Station.ToString());
			} else {
				builder.Append("局不明:");
			}

			// The time range follows the station text, then the title or its placeholder, then the
			// personality if present, each joined by a colon.
			builder.AppendFormat(":{0}～{1}", Begin.ToString("HH:mm"), End.ToString("HH:mm"));

			if(!string.IsNullOrEmpty(Title)) {
				builder.AppendFormat(":{0}", Title);
			} else {
				builder.Append(":タイトル無し");
			}

			if(!string.IsNullOrEmpty(Personality)) {
				builder.AppendFormat(":{0}", Personality);
			}

			return builder.ToString();
		}
		#endregion
	}	
	#endregion
	#endregion
}
