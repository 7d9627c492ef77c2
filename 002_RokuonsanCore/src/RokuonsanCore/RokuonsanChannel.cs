/*
 * RokuonsanChannel pairs a tuner selection (a tuner mode and an integer channel) with a lazily
 * created MultiOptionRadioViewStation and CurrentRadioProgramWatcher, and keeps the three in step.
 * Every constructor runs through Initialize, which copies the mode and the channel into the
 * station, with the channel written as Freq. When the station reports a Geter or Option change,
 * the new value is pushed into the watcher. When the watcher reports a program change,
 * PropertyChanged is raised for all six current and next program properties, whose getters rebuild
 * their text from the watcher on each read. SaveSetting turns the channel back into a
 * ChannelSetting, which the ChannelSetting constructor reads.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DorteRa.Core.Radio;

namespace RokuonsanCore {
    /// <summary>
    /// 一つのチャンネルを表します。
    /// </summary>
    public partial class RokuonsanChannel : INotifyPropertyChanged {
        #region フィールド
        /// <summary>
        /// Stays null when the (tunerMode, ch) constructor is used, so Title and ToString can
        /// return null for such a channel.
        /// </summary>
        private string _title;
        private TunerModeType _tunerMode;
        private int _channel;
        /// <summary>
        /// Created on the first read of Station, which also hooks its PropertyChanged; always read
        /// it through Station.
        /// </summary>
        private RadioView.MultiOptionRadioViewStation _station;
        /// <summary>
        /// Created on the first read of RadioProgramWatcher, which also hooks its change event;
        /// always read it through that property.
        /// </summary>
        private CurrentRadioProgramWatcher _radioProgramWwatcher;
        #endregion

        #region プロパティ
        /// <summary>
        /// 選局内容の表題名を取得または設定します。
        /// </summary>
        public string Title {
            get {
                return this._title;
            }
            set {
                // Null or empty values throw without a parameter name. A whitespace-only value
                // passes this check and is stored as an empty string after trimming.
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentNullException();
                }
                else {
                    value = value.Trim();
                }
                // The comparison uses the trimmed value, so setting " NHK " when the title is
                // already "NHK" changes nothing and raises no event.
                if (this._title != value) {
                    this._title = value as string;
                    // Keeps the station's title equal to the channel's title. Reading Station
                    // creates the station if it does not exist yet.
                    this.Station.Title = this.Title;
                    this.CallPropertyChangedEvent("Title");
                }
            }
        }
        /// <summary>
        /// チューナーの種類を取得します。
        /// </summary>
        public TunerModeType TunerMode {
            get {
                return this._tunerMode;
            }
        }
        /// <summary>
        /// チューナーに指定するチャンネルを取得します。
        /// </summary>
        public int Channel {
            get {
                return this._channel;
            }
        }
        /// <summary>
        /// 現在放送中の番組情報を取得します。
        /// </summary>
        public RadioProgram CurrentRadioProgram {
            get {
                // Reading RadioProgramWatcher creates and hooks the watcher on first use, so this
                // getter never sees a null watcher.
                var result = this.RadioProgramWatcher.CurrentRadioProgram;
                return result;
            }
        }
        /// <summary>
        /// 現在放送中の番組の簡潔なテキスト情報。
        /// </summary>
        public string CurrentRadioProgramText {
            get {
                RadioProgram p = null;
                string text = null;
                string title = "";
                Exception ex = null;
                p = this.RadioProgramWatcher.CurrentRadioProgram;
                ex = this.RadioProgramWatcher.CurrentException;
                // A program takes precedence over an exception. If there is neither, text stays
                // null and title stays "", and the trimmed result is just Title.
                if (p != null) {
                    text = p.Title;
                    title = p.Begin.ToString("HH:mm") + "～" + p.End.ToString("HH:mm");
                }
                else if (ex != null) {
                    text = ex.Message;
                }
                // Trim drops the spaces left by empty parts. For example, Title "NHK" with a
                // program "News" running 09:00–10:00 gives "NHK 09:00～10:00 News", and with no
                // data it gives "NHK".
                var result = (this.Title + " " + title + " " + text).Trim();
                return result;
            }
        }
        /// <summary>
        /// 現在放送中の番組の詳細なテキスト情報。
        /// </summary>
        public string CurrentRadioProgramInfoText {
            get {
                RadioProgram p = null;
                Exception ex = null;
                p = this.RadioProgramWatcher.CurrentRadioProgram;
                string result;
                if (p != null) {
                    // The tooltip text needs the station as well as the program, so the station's
                    // settings can affect the wording.
                    result = RadioView.CreateProgramToolTipText(p, this.Station);
                }
                else {
                    ex = this.RadioProgramWatcher.CurrentException;
                    if (ex != null) {
                        result = ex.Message;
                    }
                    else {
                        result = "番組情報なし";
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// 次に放送される番組情報を取得します。
        /// </summary>
        public RadioProgram NextRadioProgram {
            get {
                var result = this.RadioProgramWatcher.NextRadioProgram;
                return result;
            }
        }
        /// <summary>
        /// 次に放送される番組の簡潔なテキスト情報。
        /// </summary>
        public string NextRadioProgramText {
            get {
                RadioProgram p = null;
                string text = null;
                string title = "";
                Exception ex = null;
                p = this.RadioProgramWatcher.NextRadioProgram;
                ex = this.RadioProgramWatcher.NextException;
                if (p != null) {
                    text = p.Title;
                    title = p.Begin.ToString("HH:mm") + "～" + p.End.ToString("HH:mm");
                }
                else if (ex != null) {
                    text = ex.Message;
                }
                var result = "NEXT " + this.Title + "　" + title + "　" + text;
                return result;
            }
        }
        /// <summary>
        /// 次に放送される番組の詳細なテキスト情報。
        /// </summary>
        public string NextRadioProgramInfoText {
            get {
                RadioProgram p = null;
                Exception ex = null;
                p = this.RadioProgramWatcher.NextRadioProgram;
                string result;
                if (p != null) {
                    // The "NEXT" marker sits on its own line, followed by CRLF, ahead of the same
                    // text the current-program getter would build.
                    result = "NEXT" + "\r\n" + RadioView.CreateProgramToolTipText(p, this.Station);
                }
                else {
                    ex = this.RadioProgramWatcher.NextException;
                    if (ex != null) {
                        result = "NEXT" + "\r\n" + ex.Message;
                    }
                    else {
                        result = "NEXT" + "\r\n" + "番組情報なし";
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// このインスタンスを取得します。
        /// </summary>
        public RokuonsanChannel This {
            get {
                return this;
            }
        }
        /// <summary>
        /// このRokuonsanChannelのハッシュコードを取得します。
        /// </summary>
        public string Hashcode {
            get {
                // Built from the mode name plus the channel padded to ten digits. For example, FM
                // with channel 80 gives "FM0000000080". Channels with the same mode and number get
                // the same string whatever their titles.
                var result = this.TunerMode.ToString() + this.Channel.ToString("d10");
                return result;
            }
        }
        /// <summary>
        /// チューナー情報関連を取得します。
        /// </summary>
        public RadioView.MultiOptionRadioViewStation Station {
            get {
                // Subscribing at creation makes later Geter and Option changes on the station
                // reach the watcher through Station_PropertyChanged.
                if (this._station == null) {
                    this._station = new RadioView.MultiOptionRadioViewStation();
                    this._station.PropertyChanged += new PropertyChangedEventHandler(this.Station_PropertyChanged);
                }
                var result = this._station;
                return result;
            }
        }
        /// <summary>
        /// 番組情報監視の SynchronizingObject を取得または設定します。
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject {
            get {
                var result = this.RadioProgramWatcher.SynchronizingObject;
                return result;
            }
            set {
                // The value is assigned only when it differs from the watcher's current object.
                if (this.RadioProgramWatcher.SynchronizingObject != value) {
                    this.RadioProgramWatcher.SynchronizingObject = value;
                }
            }
        }
        private CurrentRadioProgramWatcher RadioProgramWatcher {
            get {
                // Hooking CurrentRadioProgramChanged here means the six program notifications are
                // wired however the watcher first gets created.
                if (this._radioProgramWwatcher == null) {
                    this._radioProgramWwatcher = new CurrentRadioProgramWatcher();
                    this._radioProgramWwatcher.CurrentRadioProgramChanged += new EventHandler(this.RadioProgramWatcher_CurrentRadioProgramChanged);
                }
                var result = this._radioProgramWwatcher;
                return result;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 選局内容を表す RokuonsanChannel クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="setting">ユーザー設定。</param>
        public RokuonsanChannel(ChannelSetting setting) {
            if (setting == null) {
                throw new ArgumentNullException("setting");
            }
            // Initialize runs first so the station's mode and frequency exist before the title is
            // set. The Title setter throws if setting.Title is null or empty.
            this.Initialize(setting.TunerMode, setting.Channel);
            this.Title = setting.Title;
            this.Station.Visible = setting.Visible;
            // Each saved option is rebuilt as a RadioViewStationOption from its Guid and Option
            // value. This mirrors the loop in SaveSetting.
            foreach (var item in setting.GeterOptions) {
                var key = item.Guid;
                this.Station.Options.Add(new RadioView.RadioViewStationOption(key, item.Option));
            }
            var id = setting.GeterID;
            this.Station.GeterPluginID = id;
        }
        /// <summary>
        /// 選局内容を表す RokuonsanChannel クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="station">RadioView.MultiOptionRadioViewStation</param>
        public RokuonsanChannel(RadioView.MultiOptionRadioViewStation station) {
            if (station == null) {
                throw new ArgumentNullException("station");
            }
            // decimal.ToInt32 truncates toward zero, so 80.7 becomes 80, and it throws
            // OverflowException when the value is outside the int range. A mode that maps to
            // TunerModeType.Non makes Initialize throw.
            var freq = station.Freq;
            this.Initialize



                (
                RadioMode2TunerModeType(station.Mode),
                decimal.ToInt32(freq)
                );
            this.Title = station.Title;
            this.Station.Visible = station.Visible;
            // Each option of the source station is added to this channel's own station. The source
            // station itself is not kept.
            foreach (var item in station.Options) {
                this.Station.Options.Add(item);
            }
            var id = station.GeterPluginID;
            this.Station.GeterPluginID = id;
        }
        /// <summary>
        /// 選局内容を表す RokuonsanChannel クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="title">選局表題名。</param>
        /// <param name="tunerMode">チューナーの種別。</param>
        /// <param name="ch">チャンネルを指定。</param>
        public RokuonsanChannel(string title, TunerModeType tunerMode, int ch) {
            this.Initialize(tunerMode, ch);
            // Goes through the Title setter, so a null or empty title throws after the mode and
            // channel are already stored.
            this.Title = title;
        }
        /// <summary>
        /// 選局内容を表す RokuonsanChannel クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="tunerMode">チューナーの種別。</param>
        /// <param name="ch">チャンネルを指定。</param>
        public RokuonsanChannel(TunerModeType tunerMode, int ch) {
            // Title is left null here, so CurrentRadioProgramText falls back to only the program
            // part.
            this.Initialize(tunerMode, ch);
        }

        /// <summary>
        /// コンストラクタから呼び出される初期化処理を行います。
        /// </summary>
        /// <param name="tunerMode">チューナーの種別。</param>
        /// <param name="ch">チャンネルを指定。</param>
        private void Initialize(TunerModeType tunerMode, int ch) {
            // Non cannot be turned into a station mode and is rejected. The parameter name passed
            // is "TunerMode".
            if (tunerMode == TunerModeType.Non) {
                throw new ArgumentNullException("TunerMode");
            }
            this._tunerMode = tunerMode;
            // SW has no program-guide mode and is stored on the station as RadioMode.Unknown,
            // although _tunerMode keeps SW.
            this.Station.Mode = TunerModeType2RadioMode(tunerMode);
            this._channel = ch;
            // The integer channel becomes the station frequency unchanged, so 80 becomes 80m. The
            // (station) constructor reverses this with ToInt32.
            decimal freq = ch;
            this.Station.Freq = freq;
        }
        #endregion

        /// <summary>
        /// 現在のユーザー設定を取得します。
        /// </summary>
        /// <returns></returns>
        public ChannelSetting SaveSetting() {
            // Copies title, mode, channel, plugin ID, visibility and options. Passing the result
            // to the ChannelSetting constructor rebuilds an equivalent channel.
            var result = new ChannelSetting();
            result.Title = this.Title;
            result.TunerMode = this.TunerMode;
            result.Channel = this.Channel;
            Guid geterGuid = this.Station.GeterPluginID;
            result.GeterID = geterGuid;
            result.Visible = this.Station.Visible;
            foreach (var op in this.Station.Options) {
                var guid = op.Guid;
                // Each station option is converted to a RadioStationOption keyed by the same Guid.
                result.GeterOptions.Add(new RadioStationOption(guid, op.Option));
            }
            return result;
        }
        /// <summary>
        /// チャンネルの選局チャンネル名を返します。
        /// </summary>
        public override string ToString() {
            var result = this.Title;
            return result;
        }

        #region Events
        private void Station_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // "Option" updates only the watcher's argument, "Geter" updates only the getter, and a
            // null or empty name, meaning all properties changed, updates both. Other names are
            // ignored.
            if (e.PropertyName == "Option") {
                this.RadioProgramWatcher.GeterArg = this.Station.Option;
            }
            else if (e.PropertyName == "Geter") {
                this.RadioProgramWatcher.Geter = this.Station.Geter;
            }
            else if (string.IsNullOrEmpty(e.PropertyName)) {
                this.RadioProgramWatcher.Geter = this.Station.Geter;
                this.RadioProgramWatcher.GeterArg = this.Station.Option;
            }
        }

        
        private void RadioProgramWatcher_CurrentRadioProgramChanged(object sender, EventArgs e) {
            // One watcher event raises six notifications, because all six getters read their data
            // from the watcher and would otherwise show stale text.
            this.CallPropertyChangedEvent("CurrentRadioProgram");
            this.CallPropertyChangedEvent("CurrentRadioProgramText");
            this.CallPropertyChangedEvent("CurrentRadioProgramInfoText");
            this.CallPropertyChangedEvent("NextRadioProgram");
            this.CallPropertyChangedEvent("NextRadioProgramText");
            this.CallPropertyChangedEvent("NextRadioProgramInfoText");
        }
        
        #endregion
        #region メソッド

        /// <summary>
        /// チャンネル名を作成します。
        /// </summary>
        /// <returns></returns>
        private string CreateChannelName() {
            string result;
            // Examples: FM with 80 gives "FM80Hz", TV with 8 gives "TV8Ch", and Non with 5 falls
            // to the default and gives "Non5".
            switch (this.TunerMode) {
                case TunerModeType.TV:
                    result = string.Format("TV{0}Ch", this.Channel);
                    break;
                case TunerModeType.FM:
                    result = string.Format("FM{0}Hz", this.Channel);
                    break;
                case TunerModeType.AM:
                    result = string.Format("AM{0}Hz", this.Channel);
                    break;
                case TunerModeType.SW:
                    result = string.Format("SW{0}Hz", this.Channel);
                    break;
                default:
                    result = string.Format("{0}{1}", this.TunerMode, this.Channel);
                    break;
            }
            return result;
        }

        /// <summary>
        /// チューナーの種類を番組表の放送の種類に変換します。
        /// </summary>
        /// <remarks>番組表に無い種類 (SW など) は RadioMode.Unknown になります。</remarks>
        public static RadioMode TunerModeType2RadioMode(TunerModeType mode) {
            // SW, Non and any other value map to Unknown.
            switch (mode) {
                case TunerModeType.AM:
                    return RadioMode.AM;
                case TunerModeType.FM:
                    return RadioMode.FM;
                case TunerModeType.TV:
                    return RadioMode.TV;
                default:
                    return RadioMode.Unknown;
            }
        }
        /// <summary>
        /// 番組表の放送の種類をチューナーの種類に変換します。
        /// </summary>
        /// <remarks>RadioMode.Unknown は TunerModeType.Non になります。</remarks>
        public static TunerModeType RadioMode2TunerModeType(RadioMode mode) {
            // AM, FM and TV round-trip through both converters. SW does not: it becomes Unknown,
            // and Unknown comes back as Non.
            switch (mode) {
                case RadioMode.AM:
                    return TunerModeType.AM;
                case RadioMode.FM:
                    return TunerModeType.FM;
                case RadioMode.TV:
                    return TunerModeType.TV;
                default:
                    return TunerModeType.Non;
            }
        }
        #endregion
        #region INotifyPropertyChanged メンバ

        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs value0) {
            PropertyChangedEventHandler EventHandler = null;
            // The handler is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler = this.PropertyChanged;
            if (EventHandler != null) {
                EventHandler(this, value0);
            }
        }
        protected void CallPropertyChangedEvent(string name) {
            // The name must match a property name exactly for bound listeners to refresh that
            // property.
            this.OnPropertyChanged(new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
