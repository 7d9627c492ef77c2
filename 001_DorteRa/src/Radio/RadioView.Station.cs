/*
 * Station model for one column of a program guide. Each setter raises PropertyChanged only when
 * the value actually changes. The base class keeps one getter and one option string.
 * MultiOptionRadioViewStation instead stores one option per plugin Guid and resolves its getter
 * from a static plugin cache shared by every instance. The cache is filled lazily or by assigning
 * Geter. RadioViewStationOption is the immutable Guid/option pair kept in that list, and
 * RadioViewSchedule carries the frequency and mode that match a reservation to a station.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DorteRa.Core.Radio {
    public partial class RadioView {
        /// <summary>
        /// 番組表の一列になる局。番組は<see cref="Geter"/>から<see cref="Option"/>を引数に取得する。
        /// </summary>
        public class RadioViewStation : INotifyPropertyChanged {
            private string _title;
            private decimal _freq;
            private RadioMode _mode;
            private bool _visible = true;
            private IRadioProgramGeter _geter;
            private string _option;

            /// <summary>局名</summary>
            public string Title {
                get { return _title; }
                set {
                    // String != compares by value, so assigning an equal title raises no event.
                    if(_title != value) {
                        _title = value;
                        OnPropertyChanged("Title");
                    }
                }
            }
            /// <summary>周波数（TVならチャンネル）</summary>
            public decimal Freq {
                get { return _freq; }
                set {
                    if(_freq != value) {
                        _freq = value;
                        OnPropertyChanged("Freq");
                    }
                }
            }
            /// <summary>放送波</summary>
            public RadioMode Mode {
                get { return _mode; }
                set {
                    if(_mode != value) {
                        _mode = value;
                        OnPropertyChanged("Mode");
                    }
                }
            }
            /// <summary>番組表に表示するか</summary>
            public bool Visible {
                get { return _visible; }
                set {
                    if(_visible != value) {
                        _visible = value;
                        OnPropertyChanged("Visible");
                    }
                }
            }
            /// <summary>番組情報の取得オブジェクト</summary>
            public virtual IRadioProgramGeter Geter {
                get { return _geter; }
                set {
                    // Interface != compares references, so only a different object raises the
                    // event.
                    if(_geter != value) {
                        _geter = value;
                        OnPropertyChanged("Geter");
                    }
                }
            }
            /// <summary>取得オブジェクトに渡す局の指定</summary>
            public virtual string Option {
                get { return _option; }
                set {
                    if(_option != value) {
                        _option = value;
                        OnPropertyChanged("Option");
                    }
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public RadioViewStation() {
            }
            public RadioViewStation(string title) {
                _title = title;
            }

            /// <summary>取得オブジェクトに渡す局の指定を取得する。無ければnull。</summary>
            public virtual string GetOption(IRadioProgramGeter geter) {
                return Option;
            }
            /// <summary>取得オブジェクトに渡す局の指定を設定する。</summary>
            public virtual void SetOption(IRadioProgramGeter geter, string option) {
                Option = option;
            }

            /// <summary>
            /// Raises the event with the name given. A subscriber list that is empty at this point
            /// means nothing is raised.
            /// </summary>
            protected void OnPropertyChanged(string propertyName) {
                if(PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>RadioStationと同じく、周波数と局名を表す。</summary>
            public override string ToString() {
                // Freq is stored in Hz for AM and FM. For example, AM 1242000 gives
                // "1242kHz:Title", FM 82500000 gives "82.5MHz:Title" and TV 27 gives "27Ch:Title".
                // Any other mode prints Freq unscaled, and Freq of 0 or less gives "?:Title".
                if(Freq > 0) {
                    switch(Mode) {
                    case RadioMode.AM:
                        return string.Format("{0}kHz:{1}", Freq / 1000, Title);
                    case RadioMode.FM:
                        return string.Format("{0}MHz:{1}", Freq / 1000000, Title);
                    case RadioMode.TV:
                        return string.Format("{0}Ch:{1}", Freq, Title);
                    default:
                        return string.Format("{0}:{1}", Freq, Title);
                    }
                } else {
                    return string.Format("?:{0}", Title);
                }
            }
        }

        /// <summary>
        /// 取得プラグインごとに局の指定を持つ局。<see cref="GeterPluginID"/>のプラグインを自分の取得オブジェクトにする。
        /// </summary>
        public class MultiOptionRadioViewStation : RadioViewStation {
            // 同じプラグインは一つのインスタンスを共有する（キャッシュも共有される）
            private static readonly Dictionary<Guid, IRadioProgramGeterPlugin> _plugins = new Dictionary<Guid, IRadioProgramGeterPlugin>();
            /// <summary>
            /// Guid.Empty means no plugin: Geter then returns null, and Option reads and writes the
            /// entry keyed by Guid.Empty.
            /// </summary>
            private Guid _geterPluginID;
            /// <summary>
            /// A BindingList, so every add or replace raises ListChanged, which the constructor
            /// turns into an Option change notification.
            /// </summary>
            private readonly BindingList<RadioViewStationOption> _options = new BindingList<RadioViewStationOption>();

            /// <summary>プラグインごとの局の指定</summary>
            public IList<RadioViewStationOption> Options {
                get { return _options; }
            }
            /// <summary>この局の番組を取得するプラグインのGuid</summary>
            public Guid GeterPluginID {
                get { return _geterPluginID; }
                set {
                    // An empty property name tells binding listeners that every property may have
                    // changed, since Geter and Option both depend on this ID.
                    if(_geterPluginID != value) {
                        _geterPluginID = value;
                        // 取得オブジェクトと局の指定が共に変わる
                        OnPropertyChanged("");
                    }
                }
            }
            /// <summary>GeterPluginIDのプラグイン。見つからなければnull。</summary>
            public override IRadioProgramGeter Geter {
                get {
                    if(_geterPluginID == Guid.Empty) {
                        return null;
                    }
                    // The static dictionary is shared by all stations, so every read and write of
                    // it happens under this lock.
                    lock(_plugins) {
                        IRadioProgramGeterPlugin plugin;
                        if(!_plugins.TryGetValue(_geterPluginID, out plugin)) {
                            // Loads on first request for this ID, and stores whatever the loader
                            // returns, so later stations with the same ID reuse it.
                            plugin = PluginLoader<IRadioProgramGeterPlugin>.CreatePluginInstanceDirectory(_geterPluginID);
                            _plugins[_geterPluginID] = plugin;
                        }
                        return plugin;
                    }
                }
                set {
                    // A null value or a getter that is not a plugin throws. Only plugins have the
                    // Guid this class keys on.
                    IRadioProgramGeterPlugin plugin = value as IRadioProgramGeterPlugin;
                    if(plugin == null) {
                        throw new ArgumentException("Geter");
                    }
                    lock(_plugins) {
                        // An instance already cached under the same Guid is kept. The getter can
                        // therefore return that earlier object rather than the one just assigned.
                        if(!_plugins.ContainsKey(plugin.Guid)) {
                            _plugins[plugin.Guid] = plugin;
                        }
                    }
                    GeterPluginID = plugin.Guid;
                }
            }
            /// <summary>GeterPluginIDのプラグインに渡す局の指定</summary>
            public override string Option {
                // Reads and writes the entry for the current plugin ID, so changing GeterPluginID
                // changes what Option returns without touching the list.
                get { return GetOption(_geterPluginID); }
                set { SetOption(_geterPluginID, value); }
            }

            public MultiOptionRadioViewStation() {
                // Replacing an entry with an equal string still raises ListChanged, so SetOption
                // always notifies.
                _options.ListChanged += delegate { OnPropertyChanged("Option"); };
            }

            public override string GetOption(IRadioProgramGeter geter) {
                IRadioProgramGeterPlugin plugin = geter as IRadioProgramGeterPlugin;
                // A null getter or one that is not a plugin falls back to Option, the entry for
                // the current GeterPluginID.
                return plugin != null ? GetOption(plugin.Guid) : Option;
            }
            public override void SetOption(IRadioProgramGeter geter, string option) {
                IRadioProgramGeterPlugin plugin = geter as IRadioProgramGeterPlugin;
                if(plugin != null) {
                    SetOption(plugin.Guid, option);
                } else {
                    Option = option;
                }
            }

            private string GetOption(Guid guid) {
                // A linear search that returns the first match, or null when no entry has this
                // Guid. Options is exposed as a writable list, so callers could add a duplicate
                // Guid, and then only the first entry is seen.
                foreach(RadioViewStationOption op in _options) {
                    if(op.Guid == guid) {
                        return op.Option;
                    }
                }
                return null;
            }
            /// <summary>
            /// Replaces the matching entry or appends a new one. For example, [A:"x"] with
            /// SetOption(B,"y") becomes [A:"x", B:"y"], and SetOption(A,"z") then gives [A:"z",
            /// B:"y"].
            /// </summary>
            private void SetOption(Guid guid, string option) {
                for(int i = 0; i != _options.Count; i++) {
                    if(_options[i].Guid == guid) {
                        _options[i] = new RadioViewStationOption(guid, option);
                        return;
                    }
                }
                _options.Add(new RadioViewStationOption(guid, option));
            }
        }

        /// <summary>取得プラグインのGuidと、それに渡す局の指定の組</summary>
        public class RadioViewStationOption {
            /// <summary>
            /// Private setters make the pair fixed after construction, which is why SetOption swaps
            /// in a new object instead of editing one.
            /// </summary>
            public Guid Guid { get; private set; }
            public string Option { get; private set; }

            public RadioViewStationOption(Guid guid, string option) {
                Guid = guid;
                Option = option;
            }
        }

        /// <summary>番組表に重ねて描く予約。<see cref="Freq"/>と<see cref="Mode"/>の合う局の列に描く。</summary>
        public class RadioViewSchedule : RadioSchedule {
            /// <summary>利用者が自由に使える値</summary>
            public object Tag { get; set; }
            /// <summary>周波数（TVならチャンネル）</summary>
            public decimal Freq { get; set; }
            /// <summary>放送波</summary>
            public RadioMode Mode { get; set; }
            /// <summary>枠の色</summary>
            public Color Color { get; set; }

            public RadioViewSchedule(string title, DateTime begin, TimeSpan length)
                : base(title, begin, length) {
                // Only Color gets a default. Tag, Freq and Mode stay at their type defaults until
                // set, and Freq 0 matches no real station.
                Color = Color.Red;
            }
        }
    }
}
