/*
 * A scrollable radio timetable control. Stations run across as columns and hours run down as rows,
 * and each program is drawn as a block whose top comes from its start offset and whose height
 * comes from its duration. Program lists are kept in _programDictionary, keyed by station.
 * UpdateStations queues a thread-pool fetch for each station whose entry is null, and the fetched
 * items are marshalled back with Invoke before they are appended and redrawn. The control itself
 * paints the station bar, the hour bar and the calendar button, while the inner panel at (20,20)
 * paints the blocks, reservation frames and time lines, using its AutoScrollPosition as the
 * offset. Panel mouse events are translated to control coordinates and re-raised, so the control's
 * own handlers see panel input in their own coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DorteRa.Core.Radio {
    public partial class RadioView : UserControl {
        #region private fields
        /// <summary>
        /// Pixel sizes of one station column and one hour row. The setters route changes through
        /// UpdateItemSize, so the panel's scroll area always matches these sizes.
        /// </summary>
        private int _itemWidth = 80;
        private int _itemHeight = 50;
        private int _viewHour = 24;
        private bool _enableSelectDateDialog = true;
        private RadioView.RadioViewStationList _stations = new RadioView.RadioViewStationList();
        /// <summary>
        /// A worker that finishes checks whether this dictionary still maps its station to the same
        /// list instance. Replacing an entry with null or a new list therefore makes any pending
        /// result for the old list be dropped.
        /// </summary>
        private Dictionary<RadioViewStation, List<RadioProgram>> _programDictionary = new Dictionary<RadioViewStation, List<RadioProgram>>();
        private BindingList<RadioViewSchedule> _schedules = new BindingList<RadioViewSchedule>();
        private RadioViewSchedule _selectSchedule;
        private RadioViewStation _selectStation;
        private bool _drawFreq;
        /// <summary>
        /// Always whole hours, because the ViewDateTime setter drops minutes. The constructor
        /// writes this field directly, bypassing the setter.
        /// </summary>
        private DateTime _viewDateTime;
        private IRadioProgramGeter _radioProgramGeter;
        private RadioProgram _mouseItem;
        private RadioProgram _selectItem;
        /// <summary>
        /// Count of visible stations, cached by UpdateItemSize and used to size the scroll area.
        /// </summary>
        private int _stationCount;
        private bool _autoUpdate;
        /// <summary>
        /// True from a MouseDown on a resize grip until the next MouseUp. While either flag is set,
        /// RadioView_MouseMove resizes instead of only changing the cursor.
        /// </summary>
        private bool _isWidthDraging;
        private bool _isHeightDraging;
        #endregion

        #region propaties

        /// <summary>
        /// 時間バーの幅
        /// </summary>
        [Browsable(false)]
        public int TimeBarWidth {
            get {
                // Fixed at 20 pixels, which matches the panel's Location of (20,20) in
                // InitializeComponent. The hour bar therefore fills exactly the strip left of the
                // panel.
                return 20;
            }
        }

        /// <summary>
        /// 局名バーの高さ
        /// </summary>
        [Browsable(false)]
        public int StationBarHeight {
            get {
                // Also fixed at 20 pixels, so the station bar fills exactly the strip above the
                // panel.
                return 20;
            }
        }

        /// <summary>
        /// アイテムの幅
        /// </summary>
        [Category("RadioView")]
        [DefaultValue(100)]
        public int ItemWidth {
            get {
                return _itemWidth;
            }
            set {
                // Assigning the same value does nothing. A value below 1 throws. Any other value
                // resizes the scroll area and redraws through UpdateItemSize.
                if(value != _itemWidth) {
                    if(value < 1) {
                        throw new ArgumentOutOfRangeException("ShowHour");
                    }
                    _itemWidth = value;
                    UpdateItemSize();
                }
            }
        }
        /// <summary>
        /// アイテムの高さ
        /// </summary>
        [Category("RadioView")]
        [DefaultValue(50)]
        public int ItemHeight {
            get {
                return _itemHeight;
            }
            set {
                // Same rules as ItemWidth: an equal value is ignored, a value below 1 throws, and
                // any other value resizes and redraws.
                if(value != _itemHeight) {
                    if(value < 1) {
                        throw new ArgumentOutOfRangeException("ShowHour");
                    }
                    _itemHeight = value;
                    UpdateItemSize();
                }
            }
        }
        /// <summary>
        /// 表示する時間の長さ。 24=24時間分 
        /// </summary>
        [Category("RadioView")]
        [DefaultValue(24)]
        public int ViewHour {
            get {
                return _viewHour;
            }
            set {
                // The range is checked before the equality test, so out-of-range values throw even
                // when nothing would change. For example, ViewHour 6 with a start of 05:00 shows
                // 05:00 to 11:00.
                if(value > 24 || value < 1) {
                    throw new ArgumentOutOfRangeException("ShowHour");
                }

                if(value != _viewHour) {
                    _viewHour = value;
                    UpdateItemSize();
                    if(ViewHourChanged != null) {
                        ViewHourChanged(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// 表示する開始日付と時間
        /// </summary>
        [Category("RadioView")]
        [ReadOnly(true)]
        [Browsable(false)]
        public DateTime ViewDateTime {
            get { return _viewDateTime; }
            set {
                // This compares against the untruncated value. A value with minutes always counts
                // as a change here, so UpdateStations runs and the event fires even when the
                // stored hour stays the same.
                if(_viewDateTime != value) {
                    // Loaded programs are cleared only when the calendar day changes. Moving the
                    // start hour within the same day keeps the existing lists.
                    if(_viewDateTime.Date != value.Date) {
                        ClearRadioProgram();
                    }
                    // Minutes and seconds are dropped, so a value at 13:47 is stored as 13:00 of
                    // the same day.
                    _viewDateTime = value.Date.AddHours(value.Hour);
                    UpdateStations();
                    if(ViewDateTimeChanged != null) {
                        ViewDateTimeChanged(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// 表示する開始日付
        /// </summary>
        [Category("RadioView")]
        [ReadOnly(true)]
        [Browsable(false)]
        public DateTime ViewDate {
            get { return _viewDateTime.Date; }
            set {
                // The new day gets the current start hour. For example, picking a day while the
                // view starts at 05:00 shows that day from 05:00.
                ViewDateTime = value.Date.AddHours(this.ViewDateTime.Hour);
            }
        }
        /// <summary>
        /// RadioProgramデータ供給元
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public IRadioProgramGeter RadioProgramGeter {
            get {
                return _radioProgramGeter;
            }
            set {
                if(value != _radioProgramGeter) {
                    // Every station is cleared and refetched, because GetStationGeter prefers this
                    // control-wide object over each station's own Geter.
                    _radioProgramGeter = value;
                    ClearRadioProgram();
                    UpdateStations();
                    if(RadioProgramGeterChanged != null) {
                        RadioProgramGeterChanged(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// 自動でデータを取得する機能
        /// </summary>
        [Category("RadioView")]
        [DefaultValue(false)]
        public bool AutoUpdate {
            get {
                return _autoUpdate;
            }
            set {
                // Only stored here. timer1_Tick reads it once a minute.
                if(value != _autoUpdate) {
                    _autoUpdate = value;
                }
            }
        }

        /// <summary>
        /// 日付を指定できるダイアログを表示させる機能
        /// </summary>
        [Category("RadioView")]
        [DefaultValue(true)]
        public bool EnableSelectDateDialog {
            get {
                return _enableSelectDateDialog;
            }
            set {
                if(value != _enableSelectDateDialog) {
                    _enableSelectDateDialog = value;
                }
            }
        }

        /// <summary>
        /// 表示する局一覧
        /// </summary>
        [Browsable(false)]
        public RadioViewStationList Stations {
            get {
                return _stations;
            }
        }
        /// <summary>
        /// 選択中のRadioItem
        /// </summary>
        [Browsable(false)]
        public RadioProgram SelectedItem {
            get {
                return _selectItem;
            }
            set {
                // Raises SelctedItemChanged and redraws. The panel's MouseDown writes _selectItem
                // directly, so selection by clicking does not raise this event.
                if(value != _selectItem) {
                    _selectItem = value;
                    UpdateView();
                    if(SelctedItemChanged != null) {
                        SelctedItemChanged(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// 番組表に重ねて描く予約一覧
        /// </summary>
        [Browsable(false)]
        public IList<RadioViewSchedule> Schedules {
            get {
                return _schedules;
            }
        }
        /// <summary>
        /// 選択中の予約
        /// </summary>
        [Browsable(false)]
        public RadioViewSchedule SelectedSchedule {
            get {
                return _selectSchedule;
            }
            set {
                // Only redraws. Unlike SelectedItem, no change event is raised.
                if(value != _selectSchedule) {
                    _selectSchedule = value;
                    UpdateView();
                }
            }
        }
        /// <summary>
        /// 選択中の局
        /// </summary>
        [Browsable(false)]
        public RadioViewStation SelectedStation {
            get {
                return _selectStation;
            }
            set {
                // No equality check and no redraw. The value is read by ShowEditDialog.
                _selectStation = value;
            }
        }
        /// <summary>
        /// 局名バーに周波数も描く
        /// </summary>
        [Category("RadioView")]
        [DefaultValue(false)]
        public bool DrawFreq {
            get {
                return _drawFreq;
            }
            set {
                if(value != _drawFreq) {
                    _drawFreq = value;
                    UpdateView();
                }
            }
        }
        /// <summary>
        /// 表示している時間帯の開始時間（0-23）
        /// </summary>
        [Browsable(false)]
        public int ViewBeginHour {
            get { return ViewDateTime.Hour; }
        }
        /// <summary>
        /// 表示する開始曜日
        /// </summary>
        [Browsable(false)]
        public DayOfWeek ViewWeek {
            get { return ViewDateTime.DayOfWeek; }
        }

        /// <summary>
        /// マウスオーバー中のItem
        /// </summary>
        [Browsable(false)]
        public RadioProgram MouseItem {
            get {
                return _mouseItem;
            }
            private set {
                // Set only from the panel's Paint, with the block under the cursor. The tooltip is
                // switched off first and then re-armed with the new program's text. Because Paint
                // assigns only non-null hits, moving off every block keeps the last hovered
                // program.
                if(value != _mouseItem) {
                    _mouseItem = value;
                    if(MouseItemChanged != null) {
                        MouseItemChanged(this, new EventArgs());
                    }
                    if(toolTip1.Active) {
                        toolTip1.Active = false;
                    }
                    if(MouseItem != null) {
                        toolTip1.SetToolTip(this.doubleBufferPanel1, CreateProgramToolTipText(MouseItem, MouseItem.Station));
                        toolTip1.Active = true;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 番組のツールチップ文字列を作る。
        /// </summary>
        public static string CreateProgramToolTipText(RadioProgram program, RadioViewStation station) {
            // Builds the lines in this order: the quoted title, the personality and comment when
            // not empty, the station title when a station is given, then the start, end and
            // duration. Trim removes the final newline left by AppendLine.
            StringBuilder tooltipText = new StringBuilder();
            tooltipText.AppendLine(string.Format("「{0}」", program.Title));
            if(!string.IsNullOrEmpty(program.Personality)) {
                tooltipText.AppendLine(program.Personality);
            }
            if(!string.IsNullOrEmpty(program.Comment)) {
                tooltipText.AppendLine(program.Comment);
            }
            if(station != null) {
                tooltipText.AppendLine(station.Title);
            }
            tooltipText.Append("開始:");
            // The ddd pattern writes the abbreviated day name in the current culture.
            tooltipText.AppendLine(program.Begin.ToString("yyyy年MM月dd日(ddd)HH:mm"));
            tooltipText.Append("終了:");
            tooltipText.AppendLine(program.End.ToString("yyyy年MM月dd日(ddd)HH:mm"));
            tooltipText.Append("時間:");
            tooltipText.AppendLine(program.Time.ToString());
            return tooltipText.ToString().Trim();
        }

        /// <summary>
        /// 放送局一覧
        /// </summary>
        public static IEnumerable<RadioStation> MufiRadioStation {
            // An iterator, so each enumeration constructs new RadioStation objects and nothing is
            // cached. AM entries come first, then FM, each group in ascending frequency.
            get {
                yield return new RadioStation("ラジオ関西", (Decimal)558000, RadioMode.AM, "RADIO-KANSAI", 558);
                yield return new RadioStation("TBSラジオ", (Decimal)954000, RadioMode.AM, "TBS-RADIO", 54);
                yield return new RadioStation("ABCラジオ", (Decimal)1008000, RadioMode.AM, "ABC-RADIO", 555);
                yield return new RadioStation("文化放送", (Decimal)1134000, RadioMode.AM, "BUNCAHOUSOU", 55);
                yield return new RadioStation("KBS京都", (Decimal)1143000, RadioMode.AM, "KBSKYOTO", 559);
                yield return new RadioStation("MBSラジオ", (Decimal)1179000, RadioMode.AM, "MBS-RADIO", 556);
                yield return new RadioStation("ニッポン放送", (Decimal)1242000, RadioMode.AM, "NIPPONHOUSOU", 56);
                yield return new RadioStation("ラジオ大阪", (Decimal)1314000, RadioMode.AM, "RADIO-OSAKA", 557);
                yield return new RadioStation("ラジオ日本", (Decimal)1422000, RadioMode.AM, "RADIO-NIPPON", 60);
                yield return new RadioStation("Inter-FM", (Decimal)76.1, RadioMode.FM, "INTERFM", 78);
                yield return new RadioStation("FM-COCOLO", (Decimal)76.5, RadioMode.FM, "COCOLO", 567);
                yield return new RadioStation("BayFM", (Decimal)78.0, RadioMode.FM, "BAY-FM", 76);
                yield return new RadioStation("NACK5", (Decimal)79.5, RadioMode.FM, "NACK5", 75);
                yield return new RadioStation("TOKYO FM", (Decimal)80.0, RadioMode.FM, "TFM", 58);
                yield return new RadioStation("FM802", (Decimal)80.2, RadioMode.FM, "FM802", 563);
                yield return new RadioStation("J-WAVE", (Decimal)81.3, RadioMode.FM, "JWAVE", 73);
                yield return new RadioStation("FMヨコハマ", (Decimal)84.7, RadioMode.FM, "FMYOKOHAMA", 68);
                yield return new RadioStation("FM-OOSAKA", (Decimal)85.1, RadioMode.FM, "OOSAKA", 554);
                yield return new RadioStation("α-STATION", (Decimal)89.4, RadioMode.FM, "ALPHA", 565);
                yield return new RadioStation("Kiss-FM KOBE", (Decimal)89.9, RadioMode.FM, "Kiss-fm", 566);
            }
        }

        /// <summary>
        /// 個人的な局一覧
        /// </summary>
        public static IEnumerable<RadioStation> MyRadioStation {
            get {
                // Also an iterator that builds new objects on each enumeration. AM entries are
                // listed before FM entries, each in ascending frequency.
                yield return new RadioStation("NHK第1", (Decimal)594000, RadioMode.AM, "", 51);
                yield return new RadioStation("NHK第2", (Decimal)693000, RadioMode.AM, "", 52);
                yield return new RadioStation("TBSラジオ", (Decimal)954000, RadioMode.AM, "TBS-RADIO", 54);
                yield return new RadioStation("文化放送", (Decimal)1134000, RadioMode.AM, "BUNCAHOUSOU", 55);
                yield return new RadioStation("ニッポン放送", (Decimal)1242000, RadioMode.AM, "NIPPONHOUSOU", 56);
                yield return new RadioStation("ラジオ日本", (Decimal)1422000, RadioMode.AM, "RADIO-NIPPON", 60);

                yield return new RadioStation("Inter-FM", (Decimal)76.1, RadioMode.FM, "INTERFM", 78);
                yield return new RadioStation("放送大学", (Decimal)77.1, RadioMode.FM, "", 63);
                yield return new RadioStation("BayFM", (Decimal)78.0, RadioMode.FM, "BAY-FM", 76);
                yield return new RadioStation("NACK5", (Decimal)79.5, RadioMode.FM, "NACK5", 75);
                yield return new RadioStation("TOKYO FM", (Decimal)80.0, RadioMode.FM, "TFM", 58);
                yield return new RadioStation("J-WAVE", (Decimal)81.3, RadioMode.FM, "JWAVE", 73);
                yield return new RadioStation("NHK-FM", (Decimal)82.5, RadioMode.FM, "", 53);
                yield return new RadioStation("FMヨコハマ", (Decimal)84.7, RadioMode.FM, "FMYOKOHAMA", 68);
            }
        }

        #region events
        [Category("RadioView")]
        public event EventHandler SelctedItemChanged;
        [Category("RadioView")]
        public event EventHandler MouseItemChanged;
        [Category("RadioView")]
        public event EventHandler RadioProgramGeterChanged;
        [Category("RadioView")]
        public event EventHandler ViewDateTimeChanged;
        [Category("RadioView")]
        public event EventHandler ViewHourChanged;

        /// <summary>
        /// Receives the panel's original MouseEventArgs, so the coordinates are panel-relative and
        /// not translated like those passed to OnMouseClick.
        /// </summary>
        [Category("RadioView")]
        public event MouseEventHandler ViewMouseClick;
        [Category("RadioView")]
        public event MouseEventHandler ViewMouseDoubleClick;
        #endregion

        /// <summary>
        /// 要素の削除通知用
        /// </summary>
        public class ItemRemovedEventArgs : EventArgs {
            /// <summary>
            /// 対象のアイテムを取得する
            /// </summary>
            public RadioViewStation Item {
                get;
                private set;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="item">削除されたアイテム</param>
            public ItemRemovedEventArgs(RadioViewStation item) {
                // Null is rejected, so ItemRemoved handlers can use Item without checking it.
                if(item == null) {
                    throw new ArgumentNullException("item");
                }
                this.Item = item;
            }
        }
        /// <summary>
        /// 要素の削除通知用デリゲート
        /// </summary>
        public delegate void ItemRemovedEventHandler(object sender, ItemRemovedEventArgs e);

        /// <summary>
        /// 削除通知付きの局一覧
        /// </summary>
        public class RadioViewStationList : BindingList<RadioViewStation> {
            /// <summary>
            /// 要素が削除されたとき発生するイベント
            /// </summary>
            public event ItemRemovedEventHandler ItemRemoved;

            protected override void RemoveItem(int index) {
                // The index is checked here because this[index] is read before base.RemoveItem
                // could reject it.
                if(index < 0 || index >= Count) {
                    throw new ArgumentOutOfRangeException("index");
                }
                RadioViewStation item = this[index];
                // The base call raises ListChanged with ItemDeleted first, which the switch in
                // _stations_ListChanged ignores. ItemRemoved then follows and drops the dictionary
                // entry.
                base.RemoveItem(index);
                if(ItemRemoved != null) {
                    ItemRemoved(this, new ItemRemovedEventArgs(item));
                }
            }

            /// <summary>
            /// 置き換えられた局も、新しい局が入った後で削除として知らせる
            /// </summary>
            protected override void SetItem(int index, RadioViewStation item) {
                RadioViewStation old = this[index];
                base.SetItem(index, item);
                // Assigning the same instance again only triggers a refetch through ItemChanged,
                // and nothing is reported as removed.
                if(ItemRemoved != null && old != item) {
                    ItemRemoved(this, new ItemRemovedEventArgs(old));
                }
            }

            /// <summary>
            /// このリストをListに変換する
            /// </summary>
            public List<RadioViewStation> ToList() {
                // Copies into a new List snapshot. As an instance method, it takes precedence over
                // the LINQ ToList extension for this type.
                List<RadioViewStation> returnValue = new List<RadioViewStation>();
                returnValue.AddRange(this);
                return returnValue;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RadioView() {
            InitializeComponent();

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The mouse wheel is wired here rather than in InitializeComponent. Its handler
            // redraws, because the wheel scrolls the panel and the bars must follow.
            doubleBufferPanel1.MouseWheel += new MouseEventHandler(doubleBufferPanel1_MouseWheel);
            DateTime now = DateTime.Now;
            DateTime today = now.Date;
            // The broadcast day starts at 05:00. At 03:00 the view starts at 05:00 of the previous
            // day, and at 09:00 it starts at 05:00 of the same day. The field is written directly,
            // so nothing is cleared or fetched and no event fires.
            if(DateTime.Now.Hour < 5) {
                today = today.AddDays(-1);
            }
            today = today.AddHours(5);
            this._viewDateTime = today;

            // ItemRemoved keeps the dictionary free of removed stations, and ListChanged adds or
            // resets entries for new and changed ones.
            _stations.ItemRemoved += new ItemRemovedEventHandler(_stations_ItemRemoved);
            _stations.ListChanged += new ListChangedEventHandler(_stations_ListChanged);
            // Reservation changes never need a fetch, only a redraw.
            _schedules.ListChanged += delegate { UpdateView(); };
        }

        private void RadioView_Load(object sender, EventArgs e) {
            // ハンドルが出来る前に取得した番組はInvokeできずに捨てられるので、取り直す
            UpdateProgramData();
        }

        /// <summary>
        /// Keeps _programDictionary keyed by exactly the stations in the list. A null value means
        /// the station is not loaded yet. Adding the same station twice makes Dictionary.Add throw.
        /// ItemChanged fetches the station again; a station replaced there leaves through ItemRemoved.
        /// </summary>
        private void _stations_ListChanged(object sender, ListChangedEventArgs e) {
            switch(e.ListChangedType) {
                case ListChangedType.Reset:
                    // Clear drops stations no longer in the list. ClearRadioProgram then
                    // re-inserts every current station with null through the indexer, and
                    // UpdateStations fetches them all.
                    _programDictionary.Clear();
                    ClearRadioProgram();
                    UpdateStations();
                    break;
                case ListChangedType.ItemAdded:
                    _programDictionary.Add(Stations[e.NewIndex], null);
                    UpdateStations();
                    break;
                case ListChangedType.ItemChanged:
                    // 局の指定や取得オブジェクトが変わったら取り直す
                    _programDictionary[Stations[e.NewIndex]] = null;
                    UpdateStations();
                    break;
            }
        }

        private void _stations_ItemRemoved(object sender, ItemRemovedEventArgs e) {
            // Once the key is gone, any in-flight fetch for this station fails the ContainsKey
            // check and discards its items.
            _programDictionary.Remove(e.Item);
            UpdateStations();
        }

        #region EventHandlers
        /// <summary>
        /// Paints only the strips outside the panel. The station bar follows the panel's horizontal
        /// scroll and the hour bar its vertical scroll; AutoScrollPosition is zero or negative when
        /// scrolled.
        /// </summary>
        private void RadioView_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;

            //スクロール位置合わせ
            Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
            int sx = scrollPosition.X;
            int sy = doubleBufferPanel1.AutoScrollPosition.Y;
            //

            using(StringFormat strFormat = new StringFormat(StringFormat.GenericDefault)) {
                strFormat.Alignment = StringAlignment.Center;
                strFormat.LineAlignment = StringAlignment.Center;
                strFormat.FormatFlags |= StringFormatFlags.NoWrap;

                //局名バー
                int index = 0;
                foreach(RadioViewStation name in VisibleStations) {
                    // Column i starts at sx + 20 + i*ItemWidth. This equals the panel's x for
                    // column i plus the panel's 20-pixel offset, so the labels line up over the
                    // blocks.
                    Rectangle rect = new Rectangle(sx + TimeBarWidth + index * ItemWidth, 0, ItemWidth, StationBarHeight);
                    g.DrawRectangle(Pens.Black, rect);
                    // With DrawFreq, the station's ToString() is drawn instead of only its Title.
                    g.DrawString(DrawFreq ? name.ToString() : name.Title, this.Font, Brushes.White, rect, strFormat);
                    index++;
                }
                //局名バー

                //時計バー
                for(int hour = 0; hour != ViewHour; hour++) {
                    Rectangle rect = new Rectangle(0, sy + StationBarHeight + hour * ItemHeight, TimeBarWidth, ItemHeight);
                    g.DrawRectangle(Pens.Black, rect);
                    // The hour wraps past midnight. With a start at 5, row 20 is labelled
                    // (20+5)%24 = 1.
                    int t = ((hour + ViewBeginHour) % 24);
                    g.DrawString(t.ToString(), this.Font, Brushes.White, rect, strFormat);
                }

                //左上カレンダーボタンのボタン
                {
                    Rectangle rect = new Rectangle(0, 0, TimeBarWidth, StationBarHeight);
                    g.FillRectangle(Brushes.Gray, rect);
                    g.DrawRectangle(Pens.Black, rect);
                    // The highlight is decided from the cursor at paint time. RadioView_MouseMove
                    // and RadioView_MouseLeave invalidate, so it appears and disappears as the
                    // pointer moves.
                    if(EnableSelectDateDialog && rect.Contains(this.PointToClient(Cursor.Position))) {
                        using(Pen p = new Pen(Color.Blue, 3)) {
                            g.DrawRectangle(p, rect);
                        }
                    }
                }
                //カレンダーボタン
            }
        }

        /// <summary>
        /// Runs every 60000 ms as set in InitializeComponent. Example: a view starting yesterday
        /// 05:00 is 25 hours old at 06:00 today, so it moves to today 05:00; at 04:00 today it is
        /// only 23 hours old and stays.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            if(AutoUpdate) {
                if((DateTime.Now - ViewDateTime).TotalDays > 1.0) {
                    this.ViewDateTime = DateTime.Now.Date.AddHours(this.ViewDateTime.Hour);
                }
            }
            // Redrawing every tick moves the red now-line and the orange on-air highlight even
            // when no data changes.
            UpdateView();
        }

        private void RadioView_MouseMove(object sender, MouseEventArgs e) {
            Point mousePosition = this.PointToClient(Cursor.Position);
            Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
            //スクロール位置合わせ
            int sx = scrollPosition.X;
            int sy = doubleBufferPanel1.AutoScrollPosition.Y;
            //
            if(_isWidthDraging || _isHeightDraging) {
                if(_isWidthDraging) {
                    Cursor.Current = Cursors.SizeWE;

                    // The width is measured from the first column's left edge. Unscrolled, a mouse
                    // X of 150 gives an ItemWidth of 130.
                    int width = mousePosition.X - (sx + TimeBarWidth);
                    // The check against 0 keeps the drag from hitting the setter's throw for
                    // values below 1. Height uses the same rule.
                    if(width > 0) {
                        this.ItemWidth = width;
                    }
                }
                else if(_isHeightDraging) {
                    Cursor.Current = Cursors.SizeNS;
                    int height = mousePosition.Y - (sy + StationBarHeight);

                    if(height > 0) {
                        this.ItemHeight = height;
                    }
                }
            }
            else {
                // Outside a drag, hovering a grip only changes the cursor as a hint.
                if(IsWidthDraging()) {
                    Cursor.Current = Cursors.SizeWE;
                }
                else if(IsHeightDraging()) {
                    Cursor.Current = Cursors.SizeNS;
                }
            }
            // Invalidates so the calendar-button highlight in RadioView_Paint follows the pointer.
            this.Invalidate();
        }

        private void RadioView_MouseLeave(object sender, EventArgs e) {
            this.Invalidate();
        }

        private void RadioView_MouseClick(object sender, MouseEventArgs e) {
            if(EnableSelectDateDialog) {
                Rectangle r1 = new Rectangle(0, 0, TimeBarWidth, StationBarHeight);
                // Uses the cursor position instead of e.Location, so clicks forwarded from the
                // panel are tested at the real pointer. The button lies outside the panel anyway.
                if(r1.Contains(this.PointToClient(Cursor.Position))) {
                    this.ShowCalendar();
                }
            }
        }

        private void RadioView_MouseDown(object sender, MouseEventArgs e) {
            // A second MouseDown during a drag is ignored, so the drag keeps the axis it started
            // with. The width grip is tested first.
            if(_isWidthDraging || _isHeightDraging) {
                return;
            }

            if(IsWidthDraging()) {
                Cursor.Current = Cursors.SizeWE;
                _isWidthDraging = true;
            }
            else if(IsHeightDraging()) {
                Cursor.Current = Cursors.SizeNS;
                _isHeightDraging = true;
            }
        }

        private void RadioView_MouseUp(object sender, MouseEventArgs e) {
            // Both flags are cleared on any button release, ending whichever drag was running.
            _isWidthDraging = false;
            _isHeightDraging = false;
        }
        #endregion

        /// <summary>
        /// サイズ変更の準備完了しているか確認
        /// </summary>
        private bool IsWidthDraging() {
            Point mousePosition = this.PointToClient(Cursor.Position);
            Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
            //スクロール位置合わせ
            int sx = scrollPosition.X;
            int sy = doubleBufferPanel1.AutoScrollPosition.Y;
            //

            if(this.ClientRectangle.Contains(mousePosition)) {
                // A 3-pixel grip that straddles the right border of the first column inside the
                // station bar. With ItemWidth 80 and no scroll, it spans x 99 to 101 and y 0 to
                // 19.
                Rectangle rect = new Rectangle(sx + TimeBarWidth + this.ItemWidth - 1, 0, 3, StationBarHeight);
                if(rect.Contains(mousePosition)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// サイズ変更の準備完了しているか確認
        /// </summary>
        private bool IsHeightDraging() {
            Point mousePosition = this.PointToClient(Cursor.Position);
            Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
            //スクロール位置合わせ
            int sx = scrollPosition.X;
            int sy = doubleBufferPanel1.AutoScrollPosition.Y;
            //

            if(this.ClientRectangle.Contains(mousePosition)) {
                // A 3-pixel grip that straddles the bottom border of the first hour row inside the
                // hour bar. With ItemHeight 50 and no scroll, it spans y 69 to 71 and x 0 to 19.
                Rectangle rect = new Rectangle(0, sy + StationBarHeight + this.ItemHeight - 1, TimeBarWidth, 3);
                if(rect.Contains(mousePosition)) {
                    return true;
                }
            }

            return false;
        }

        #region EventHandlers
        private void doubleBufferPanel1_Scroll(object sender, ScrollEventArgs e) {
            // Redraws both surfaces, because the station and hour bars on the control must move
            // with the panel's scroll.
            this.UpdateView();
        }

        private void doubleBufferPanel1_MouseClick(object sender, MouseEventArgs e) {
            // Converts through screen coordinates into control coordinates. Because the panel sits
            // at (20,20), a panel point (10,10) becomes (30,30).
            Point point = this.PointToClient(doubleBufferPanel1.PointToScreen(e.Location));
            this.OnMouseClick(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
            if(ViewMouseClick != null) {
                ViewMouseClick(this, e);
            }
        }

        private void doubleBufferPanel1_MouseDoubleClick(object sender, MouseEventArgs e) {
            Point point = this.PointToClient(doubleBufferPanel1.PointToScreen(e.Location));
            this.OnMouseDoubleClick(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
            if(ViewMouseDoubleClick != null) {
                ViewMouseDoubleClick(this, e);
            }
        }

        private void doubleBufferPanel1_MouseDown(object sender, MouseEventArgs e) {
            // The hovered program becomes the selection by a direct field write, so neither
            // SelectedItem's event nor its redraw runs. The loop does not break, so the last
            // reservation containing the point wins.
            this._selectItem = MouseItem;
            this._selectSchedule = null;
            foreach(RadioViewSchedule schedule in Schedules) {
                RectangleF? rect = GetScheduleRectangle(schedule);
                if(rect != null && rect.Value.Contains(e.Location)) {
                    this._selectSchedule = schedule;
                }
            }
            this._selectStation = null;
            // AutoScrollPosition.X is negative when scrolled, so subtracting it adds the scroll
            // offset. With ItemWidth 80, a scroll of 100 and a click at x 30, the result is
            // (30+100)/80 = 1, which selects the second visible station.
            int column = (e.X - doubleBufferPanel1.AutoScrollPosition.X) / ItemWidth;
            foreach(RadioViewStation st in VisibleStations) {
                // The counter drops on every station, so only the station where it reaches exactly
                // zero is chosen. A column past the last station selects none.
                if(column-- == 0) {
                    this._selectStation = st;
                }
            }
            doubleBufferPanel1.Invalidate();
            Point point = this.PointToClient(doubleBufferPanel1.PointToScreen(e.Location));
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
        }

        private void doubleBufferPanel1_MouseUp(object sender, MouseEventArgs e) {
            Point point = this.PointToClient(doubleBufferPanel1.PointToScreen(e.Location));
            this.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
        }

        private void doubleBufferPanel1_Click(object sender, EventArgs e) {
            this.OnClick(new EventArgs());
        }

        private void doubleBufferPanel1_DoubleClick(object sender, EventArgs e) {
            this.OnDoubleClick(new EventArgs());
        }

        private void doubleBufferPanel1_MouseLeave(object sender, EventArgs e) {
            doubleBufferPanel1.Invalidate();
        }

        private void doubleBufferPanel1_MouseMove(object sender, MouseEventArgs e) {
            // Invalidating makes Paint repeat the hover hit test, which is how MouseItem and the
            // tooltip follow the pointer.
            doubleBufferPanel1.Invalidate();
            Point point = this.PointToClient(doubleBufferPanel1.PointToScreen(e.Location));
            this.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
        }

        private void doubleBufferPanel1_MouseWheel(object sender, MouseEventArgs e) {
            UpdateView();
            Point point = this.PointToClient(doubleBufferPanel1.PointToScreen(e.Location));
            this.OnMouseWheel(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
        }

        /// <summary>
        /// Draws each visible station's programs in its column, then the reservation frames, then
        /// the blue hover frame, the hour lines and the red now-line, in that order so that later
        /// ones sit on top. The hover hit test is done here as a side effect and passed to
        /// MouseItem at the end.
        /// </summary>
        private void doubleBufferPanel1_Paint(object sender, PaintEventArgs e) {
            RadioProgram mouseHitItem = null;

            Graphics g = e.Graphics;

            //スクロール位置合わせ
            Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
            int sx = scrollPosition.X;
            int sy = doubleBufferPanel1.AutoScrollPosition.Y;
            //

            using(StringFormat strFormat = new StringFormat(StringFormat.GenericDefault)) {
                strFormat.Trimming = StringTrimming.EllipsisCharacter;
                // Becomes null when the cursor is outside the panel, so no block is treated as
                // hovered.
                Point? mousePoint = doubleBufferPanel1.PointToClient(Cursor.Position);

                {
                    Rectangle r = doubleBufferPanel1.ClientRectangle;
                    if(!r.Contains(mousePoint.Value)) {
                        mousePoint = null;
                    }
                }

                RectangleF? selectedRectangle = null;

                //本体描画処理
                int stationIndex = 0;
                foreach(RadioViewStation name in VisibleStations) {
                    List<RadioProgram> list = _programDictionary[name];
                    // A null entry means nothing has been fetched yet, so the column stays empty.
                    if(list != null) {
                        foreach(RadioProgram block in list) {
                            if(!IsShowProgram(block)) {
                                continue;
                            }
                            Brush blockBrush = Brushes.White;
                            Brush textBrush = Brushes.Black;
                            //今放送のベース
                            DateTime now = DateTime.Now;
                            // Programs on air now are orange. The selection check comes after this
                            // one, so a selected program shows the highlight colour even while on
                            // air.
                            if(block.Begin <= now && block.End > now) {
                                blockBrush = Brushes.Orange;
                                textBrush = Brushes.White;
                            }
                            //フォーカスアイテムのベース
                            if(SelectedItem == block) {
                                blockBrush = SystemBrushes.Highlight;
                                textBrush = SystemBrushes.HighlightText;
                            }
                            float begin = sy;
                            // Example: with the view at 05:00, ItemHeight 50, sy 0 and a program
                            // from 06:30 to 07:00, the top is 75 and the height is 25. A program
                            // that started before the view gets a negative top and is clipped.
                            begin += (float)(ItemHeight * ((block.Begin - ViewDateTime).TotalMinutes / 60.0));
                            float height = (float)(ItemHeight * (block.Time.TotalMinutes / 60.0));

                            RectangleF rect = new RectangleF(sx + stationIndex * ItemWidth, begin, ItemWidth, height);

                            g.FillRectangle(blockBrush, rect);

                            // The hovered block gets no black border; the blue frame is drawn
                            // after the reservations instead. If blocks overlap, the last one
                            // drawn under the cursor wins.
                            if(mousePoint != null && rect.Contains(mousePoint.Value)) {
                                mouseHitItem = block;
                                selectedRectangle = rect;
                            }
                            else {
                                g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
                            }

                            // The start minute goes in the top-left corner. The title box then
                            // starts 16 pixels right of the block's left edge, leaving room for
                            // it.
                            rect.Inflate(-1, -1);
                            g.DrawString(block.Begin.Minute.ToString("00"), this.Font, textBrush, rect);
                            rect.Inflate(-5, 0);
                            rect.Offset(10, 0);
                            g.DrawString(block.Title, this.Font, textBrush, rect, strFormat);
                            {
                                // The title's measured height pushes the gray personality and
                                // comment below it. Trim removes the line break when either of
                                // them is empty.
                                SizeF titleSize = g.MeasureString(block.Title, this.Font, rect.Size, strFormat);
                                rect.Y += titleSize.Height;
                                rect.Height -= titleSize.Height;

                                if(rect.Height > 0) {
                                    g.DrawString(string.Format("{0}\r\n{1}",block.Personality,block.Comment).Trim(), this.Font, Brushes.Gray, rect, strFormat);
                                }
                            }

                        }
                    }
                    stationIndex++;
                }
                //本体描画処理

                //予約の枠
                foreach(RadioViewSchedule schedule in Schedules) {
                    RectangleF? rect = GetScheduleRectangle(schedule);
                    if(rect != null) {
                        // Frames use the reservation's own colour and are 4 pixels wide for the
                        // selected reservation and 2 pixels for the others.
                        using(Pen pen = new Pen(schedule.Color, schedule == SelectedSchedule ? 4 : 2)) {
                            g.DrawRectangle(pen, rect.Value.X, rect.Value.Y, rect.Value.Width, rect.Value.Height);
                        }
                    }
                }

                //フォーカスアイテムに青枠描画
                if(selectedRectangle != null) {
                    using(Pen pen = new Pen(Color.Blue, 3)) {
                        g.DrawRectangle(pen, selectedRectangle.Value.X, selectedRectangle.Value.Y, selectedRectangle.Value.Width, selectedRectangle.Value.Height);
                    }
                }

                //時間の区切り線
                using(Pen pen = new Pen(Color.FromArgb(128, Color.LightGray))) {
                    // Semi-transparent lines at the top of each hour row, drawn over the blocks
                    // and across the full width.
                    for(int hour = 0; hour != ViewHour; hour++) {
                        int y = sy + (hour * ItemHeight);
                        g.DrawLine(pen, new Point(0, y), new Point(this.ClientSize.Width, y));
                    }
                }

                //現在時刻の赤線
                using(Pen pen = new Pen(Color.FromArgb(128, Color.Red))) {
                    int y = sy;
                    // Example: with the view at 05:00, the time now 08:15 and ItemHeight 50, the
                    // offset is 3.25*50 = 162.5, truncated to 162. A time outside the window puts
                    // the line off the panel.
                    y += (int)(ItemHeight * ((DateTime.Now - ViewDateTime).TotalMinutes / 60.0));
                    g.DrawLine(pen, new Point(0, y), new Point(this.ClientSize.Width, y));
                }
                if(mouseHitItem != null) {
                    MouseItem = mouseHitItem;
                }
            }
        }
        #endregion

        #region private methodes

        /// <summary>
        /// 表示する局
        /// </summary>
        private IEnumerable<RadioViewStation> VisibleStations {
            get {
                // Hidden stations take no column. Paint, layout and hit testing all enumerate
                // this, so their column indexes agree.
                foreach(RadioViewStation st in Stations) {
                    if(st.Visible) {
                        yield return st;
                    }
                }
            }
        }

        /// <summary>
        /// 局の番組を取得するオブジェクトと引数。番組表全体の取得オブジェクトがあればそれを使う。
        /// </summary>
        private IRadioProgramGeter GetStationGeter(RadioViewStation st, out string arg) {
            // The control-wide object wins over the station's own. The argument is that station's
            // option for whichever object was chosen, or null when there is no object.
            IRadioProgramGeter geter = RadioProgramGeter ?? st.Geter;
            arg = geter == null ? null : st.GetOption(geter);
            return geter;
        }

        /// <summary>
        /// 予約を描く位置。FreqとModeの合う局が無ければnull。
        /// </summary>
        private RectangleF? GetScheduleRectangle(RadioViewSchedule schedule) {
            Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
            int stationIndex = 0;
            // The first visible station with matching Freq and Mode is used. The rectangle follows
            // the same panel-relative formula as program blocks, so the frame lines up with the
            // blocks.
            foreach(RadioViewStation st in VisibleStations) {
                if(st.Freq == schedule.Freq && st.Mode == schedule.Mode) {
                    float begin = scrollPosition.Y + (float)(ItemHeight * ((schedule.Begin - ViewDateTime).TotalMinutes / 60.0));
                    float height = (float)(ItemHeight * (schedule.Time.TotalMinutes / 60.0));
                    return new RectangleF(scrollPosition.X + stationIndex * ItemWidth, begin, ItemWidth, height);
                }
                stationIndex++;
            }
            return null;
        }

        /// <summary>
        /// アイテムが表示可能な範囲にあるか確認する
        /// </summary>
        private bool IsShowProgram(RadioProgram p) {
            DateTime viewBegin = ViewDateTime;
            DateTime viewEnd = ViewDateTime.AddHours(ViewHour);
            DateTime pBegin = p.Begin;
            DateTime pEnd = p.End;
            // A program counts if it lies within the view, crosses its start or crosses its end.
            // With a 05:00 view start, a program from 04:00 to 06:00 passes the second test, while
            // one from 04:00 to 05:00 fails all three.
            if(viewBegin <= pBegin && viewEnd >= pEnd) {
                return true;
            }
            if(viewBegin > pBegin && viewBegin < pEnd) {
                return true;
            }
            if(viewEnd > pBegin && viewEnd < pEnd) {
                return true;
            }


            return false;
        }

        /// <summary>
        /// 番組データをクリアする
        /// </summary>
        private void ClearRadioProgram() {
            foreach(RadioViewStation st in Stations) {
                // The indexer adds missing keys as well. Replacing each list with null makes
                // pending workers drop their results.
                this._programDictionary[st] = null;
            }
        }

        private void UpdateStations() {
            // Runs over every station, hidden ones included. The empty list is stored before
            // queuing, so repeated calls do not fetch twice. A station with no getter or a null
            // argument keeps an empty list until it is cleared again.
            foreach(RadioViewStation st in Stations) {
                List<RadioProgram> list = _programDictionary[st];
                if(list == null) {
                    _programDictionary[st] = list = new List<RadioProgram>();
                    string arg;
                    IRadioProgramGeter geter = GetStationGeter(st, out arg);
                    if(geter != null && arg != null) {
                        // The array order must match the unpacking in GetRadioProgramThread.
                        // ViewDateTime is captured now, not when the work runs.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(GetRadioProgramThread), new object[] { st, ViewDateTime, list, geter, arg });
                    }
                }
            }
            UpdateItemSize();
        }

        /// <summary>
        /// スクロールバーの大きさを更新する。
        /// </summary>
        private void UpdateItemSize() {
            _stationCount = 0;
            // Example: 5 visible stations at 80 by 50 over 24 hours give a scroll area of 400 by
            // 1200.
            foreach(RadioViewStation st in VisibleStations) {
                _stationCount++;
            }
            doubleBufferPanel1.AutoScroll = true;
            doubleBufferPanel1.AutoScrollMinSize = new Size(((ItemWidth) * _stationCount), (ItemHeight) * (ViewHour));
            UpdateView();
        }
        
        /// <summary>
        /// 表示を更新と再描画
        /// </summary>
        private void UpdateView() {
            // Both surfaces are invalidated, because the bars and the blocks depend on the same
            // sizes and scroll position.
            this.Invalidate();
            doubleBufferPanel1.Invalidate();
        }

        /// <summary>
        /// データ取得スレッド
        /// </summary>
        private void GetRadioProgramThread(object state) {
            // Unpacks station, date, target list, getter and argument, in the order UpdateStations
            // packed them.
            RadioViewStation st = (RadioViewStation)((object[])state)[0];
            DateTime date = (DateTime)((object[])state)[1];
            List<RadioProgram> list = (List<RadioProgram>)((object[])state)[2];
            IRadioProgramGeter geter = ((IRadioProgramGeter)((object[])state)[3]);
            string arg = (string)((object[])state)[4];

            // The view day, the next day and the previous day are fetched one after another, all
            // into the same list. Each result is marshalled separately, so columns fill in stages.
            GetRadioProgram(st, date, list, geter, arg);
            GetRadioProgram(st, date.AddDays(1), list, geter, arg);
            GetRadioProgram(st, date.AddDays(-1), list, geter, arg);
        }

        private void GetRadioProgram(RadioViewStation st, DateTime date, List<RadioProgram> list, IRadioProgramGeter geter, string arg) {
            MethodInvoker data = null;
            {
                RadioProgram[] items;
                try {
                    items = geter.GetPrograms(arg, date);
                    foreach(RadioProgram p in items) {
                        // Programs returned without a station are tied to the one being fetched,
                        // so tooltips can name it.
                        if(p.Station == null) {
                            p.Station = st;
                        }
                    }
                }
                catch(RadioProgramGeterException exp) {
                    // A getter failure becomes one placeholder block from the requested time to
                    // the next midnight, titled with the error message, so the failure shows in
                    // that column.
                    items = new RadioProgram[] { new RadioProgram() { Title = exp.Message, Station = st, Begin = date, End = date.Date.AddDays(1) } };
                }
                try {
                    if(data == null) {
                        data = delegate {
                            // Runs on the UI thread. Items are kept only if the dictionary still
                            // maps this station to this exact list; after a clear, a day change or
                            // a removal they are discarded.
                            if(_programDictionary.ContainsKey(st) && _programDictionary[st] == list) {
                                list.AddRange(items);
                                UpdateView();
                            }
                        };
                    }
                    // Invoke blocks the worker until the UI thread has run the delegate.
                    this.Invoke(data);
                }
                catch(InvalidOperationException) { } //破棄されていたら何もしない
            }
        }
        #endregion

        /// <summary>
        /// プログラムデータを更新 
        /// </summary>
        public void UpdateProgramData() {
            // Nulls every entry, so pending fetches are discarded and all stations are fetched
            // again for the current ViewDateTime.
            ClearRadioProgram();
            UpdateStations();
        }

        #region 追加ダイアログ

        /// <summary>
        /// 選択中の局の指定を、その取得オブジェクトのダイアログで編集する
        /// </summary>
        public DialogResult ShowEditDialog() {
            string arg;
            IRadioProgramGeter geter = SelectedStation == null ? null : GetStationGeter(SelectedStation, out arg);
            // Returns Cancel when no station is selected or it has no getter.
            if(geter == null) {
                return DialogResult.Cancel;
            }
            arg = SelectedStation.GetOption(geter);
            string newArg = geter.EditRadioStation(this, arg);
            // An unchanged string from the dialog also counts as Cancel, and nothing is stored.
            if(newArg == arg) {
                return DialogResult.Cancel;
            }
            // The option is stored under the getter that edited it. With a control-wide getter
            // set, that getter is also copied onto the station.
            SelectedStation.SetOption(geter, newArg);
            // 局の指定を決めた取得オブジェクトを、その局の取得オブジェクトにする
            SelectedStation.Geter = geter;
            return DialogResult.OK;
        }
        #endregion


        /// <summary>
        /// ビューを時間へスクロールする。
        /// </summary>
        public void ScrollToDateTime(DateTime date) {
            if(date >= ViewDateTime) {
                if(date < ViewDateTime.AddHours(ViewHour)) {
                    Point scrollPosition = doubleBufferPanel1.AutoScrollPosition;
                    // Scrolls only to targets inside the visible window, by whole hours. With the
                    // view at 05:00 and ItemHeight 50, 08:40 scrolls to y 150.
                    scrollPosition.Y = (date - ViewDateTime).Hours * ItemHeight;
                    doubleBufferPanel1.AutoScrollPosition = scrollPosition;
                }
            }
        }

        public void ShowCalendar() {
            MonthCalendarDialog mcdlg = new MonthCalendarDialog();
            mcdlg.StartPosition = FormStartPosition.Manual;
            // The dialog is modeless and opens at the cursor.
            mcdlg.Location = Cursor.Position;
            mcdlg.Date = this.ViewDate;
            mcdlg.DateSelected += delegate(object sender_, EventArgs e_) {
                // Picking a date goes through ViewDate, keeping the hour; a different day clears
                // the programs and refetches them.
                this.ViewDate = ((MonthCalendarDialog)sender_).Date;
            };
            mcdlg.Show(this);
        }

    }

}
