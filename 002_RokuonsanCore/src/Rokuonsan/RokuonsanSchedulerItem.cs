/*
 * Describes one recording schedule entry: tag metadata, encoding profile and compressor, tuner
 * mode and channel, external tools and output directory. Each setter raises PropertyChanged only
 * when the value actually changes. The item also owns a lazily built RadioViewSchedule for
 * display, and it listens to its own PropertyChanged to copy title, start, length, frequency and
 * mode into it and to recolor it. The view schedule and RadioProgram are marked XmlIgnore, so XML
 * serialization leaves them out.
 */
using DorteRa;
using DorteRa.Core;
using static DorteRa.Core.Radio.RadioView;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rokuonsan {
	public class RokuonsanSchedulerItem : SchedulerItem_Length {
		#region data
		private string _title;
		private string _artist;
		private string _genre;
		private string _album;
		private int? _track;
		private string _comment;
		private string _profile;
		private string _compressor;
		private RokuonsanCore.TunerModeType _tunerMode;
		private int _channel;
		private string _beforeExternalTool;
		private string _afterExternalTool;
		private string _directory;

		public string Title {
			get { return _title; }
			set {
				if (Title != value) {
					_title = value;
					OnPropertyChanged("Title");
				}
			}
		}
		public string Artist {
			get { return _artist; }
			set {
				if (Artist != value) {
					_artist = value;
					OnPropertyChanged("Artist");
				}
			}
		}
		public string Genre {
			get { return _genre; }
			set {
				if (Genre != value) {
					_genre = value;
					OnPropertyChanged("Genre");
				}
			}
		}
		public string Album {
			get { return _album; }
			set {
				if (Album != value) {
					_album = value;
					OnPropertyChanged("Album");
				}
			}
		}
		public int? Track {
			get { return _track; }
			set {
				// Fires only on a real change of the nullable value: null to 5 or 5 to 7 raises
				// the event, while 5 to 5 or null to null does not.
				if (Track != value && 
					!(Track != null && value != null && Track.Value == value.Value)) {
					_track = value;
					OnPropertyChanged("Track");
				}
			}
		}
		public string Comment {
			get { return _comment; }
			set {
				if(Comment != value) {
					_comment = value;
					OnPropertyChanged("Comment");
				}
			}
		}
		public string Profile {
			get { return _profile; }
			set {
				if(Profile !=value) {
					_profile = value;
					OnPropertyChanged("Profile");
				}
			}
		}
		public string Compressor {
			get { return _compressor; }
			set {
				if (Compressor != value) {
					_compressor = value;
					OnPropertyChanged("Compressor");
				}
			}
		}
		public RokuonsanCore.TunerModeType TunerMode {
			get { return _tunerMode; }
			set {
				if (_tunerMode != value) {
					_tunerMode = value;
					OnPropertyChanged("TunerMode");
				}
			}
		}
		public int Channel {
			get { return _channel; }
			set {
				if (_channel != value) {
					_channel = value;
					OnPropertyChanged("Channel");
				}
			}
		}
		public string BeforeExternalTool {
			get { return _beforeExternalTool; }
			set {
				if(BeforeExternalTool != value) {
					_beforeExternalTool = value;
					OnPropertyChanged("BeforeExternalTool");
				}
			}
		}
		public string AfterExternalTool {
			get { return _afterExternalTool; }
			set {
				if(AfterExternalTool !=value) {
					_afterExternalTool = value;
					OnPropertyChanged("AfterExternalTool");
				}
			}
		}
		public string Directory {
			get { return _directory; }
			set {
				if(Directory !=value) {
					_directory = value;
					OnPropertyChanged("Directory");
				}
			}
		}
		#endregion

		/// <summary>
		/// Built on first access from the current Title, Next, Length, Channel and TunerMode. The
		/// event handler below keeps it in sync after that.
		/// </summary>
		[XmlIgnore]
		public RadioViewSchedule Schedule {
			get {
				if (_schedule == null) {
					var title = Title;
					var next = Next;
					var length = Length;
					_schedule = new RadioViewSchedule(title, next, length);
					// Tag points back to this item, so code holding only the view schedule can
					// reach its scheduler item.
					_schedule.Tag = this;
					// The integer channel is used directly as the view frequency, so channel 80
					// becomes Freq 80.
					var freq = (decimal)Channel;
					_schedule.Freq = freq;
					_schedule.Mode = RokuonsanCore.RokuonsanChannel.TunerModeType2RadioMode(TunerMode);
					// _schedule is already assigned at this point, so the Schedule reads inside
					// UpdateScheduleColor return this object instead of building it again.
					UpdateScheduleColor();
					}
				return _schedule; }
		}

		RadioViewSchedule _schedule;
		/// <summary>
		/// Plain holder with no change notification; it takes no part in syncing the view schedule.
		/// </summary>
		DorteRa.Core.Radio.RadioProgram _radioProgram;
		[XmlIgnore]
		public DorteRa.Core.Radio.RadioProgram RadioProgram {
			get { return _radioProgram; }
			set { _radioProgram = value; }
		}

		public RokuonsanSchedulerItem() {
			// Subscribing to its own event keeps every later property change reflected in
			// Schedule.
			PropertyChanged += RokuonsanSchedulerItem_PropertyChanged;
			}

		/// <summary>
		/// Reading Schedule here creates the view object if it does not exist yet. Changes to other
		/// properties, such as Artist or Directory, are ignored.
		/// </summary>
		private void RokuonsanSchedulerItem_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "TunerMode") {
				Schedule.Mode = RokuonsanCore.RokuonsanChannel.TunerModeType2RadioMode(TunerMode);
				}
			else if (e.PropertyName == "Channel") {
				var freq = (decimal)Channel;
				Schedule.Freq = freq;
				}
			else if (e.PropertyName == "Title") {
				Schedule.Title = Title;
				}
			else if (e.PropertyName == "Length") {
				var time = Length;
				Schedule.Time = time;
				}
			else if (e.PropertyName == "Next") {
				var begin = Next;
				Schedule.Begin = begin;
				}
			else if (e.PropertyName == "Enable") {
				UpdateScheduleColor();
				}
			else if (e.PropertyName == "Waiting") {
				UpdateScheduleColor();
				}
			}

		/// <summary>
		/// Enable takes precedence: a disabled item is black whatever Waiting says. An enabled item
		/// that is waiting is red, and otherwise it is dark blue.
		/// </summary>
		private void UpdateScheduleColor() {
			if (!Enable) {
				var color = System.Drawing.Color.Black;
				Schedule.Color = color;
				}
			else if(!Waiting) {
				var color = System.Drawing.Color.DarkBlue;
				Schedule.Color = color;
				}
			else {
				var color = System.Drawing.Color.Red;
				Schedule.Color = color;
				}
		}

		#region override
		/// <summary>
		/// Gives Title, a colon, then Next's string form; a null Title simply yields a string
		/// starting with the colon.
		/// </summary>
		public override string ToString() {
			var title = Title + ":";
			var next = Next;
			var result = title + next;
			return result;
		}

		#endregion
	}
}
