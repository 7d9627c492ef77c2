/*
 * BaseTuner maps a tuner's channel range to zero-based indices using MinChannel and
 * TuningGranularity. On that mapping it builds seek and full scans that move ChannelIndex, poll
 * GetSignalPresent and report each step through a callback that can cancel by throwing. Both base
 * classes find plugin types by GUID in a cached list from PluginLoader and create them through a
 * parameterless constructor. BaseTunerPlugin stores plugin settings as a flat XML string that it
 * converts to and from a dictionary, and its static CreateTuner applies that string to a new
 * plugin before asking it for a tuner. RokuonsanTuner wraps one such tuner: it returns neutral
 * values when none is set, turns tuner errors into RokuonsanException and raises PropertyChanged
 * for each property a change affects.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using DorteRa.Core;

namespace RokuonsanCore
{
    /// <summary>
    /// チューナを実装する基本クラスです。
    /// </summary>
    public abstract class BaseTuner : ITuner
    {
        #region private

        /// <summary>
        /// Filled by the first LoadTuner call and returned by later calls, so the plugin directory
        /// is scanned once; it is kept apart from BaseTunerPlugin's own cache.
        /// </summary>
        private static Type[] _tunerTypes = null;
        #endregion

        #region ITuner メンバ

        public abstract int Channel { get; set; }
        /// <summary>
        /// Converted through the two helpers further down: with MinChannel 10 and TuningGranularity
        /// 2, channel 16 is index 3, and setting index 3 selects channel 16.
        /// </summary>
        public virtual int ChannelIndex
        {
            get
            {
                return ChannelToChannelIndex(Channel);
            }
            set
            {
                Channel = ChannelIndexToChannel(value);
            }
        }
        public abstract int MinChannel { get; }
        /// <summary>
        /// Indices run from 0 to MaxChannelIndex, hence the +1; MinChannel 10, MaxChannel 30 and
        /// granularity 2 give MaxChannelIndex 10, so 11 indices.
        /// </summary>
        public virtual int ChannelIndexCount { get { return MaxChannelIndex + 1; } }
        public abstract int MaxChannel { get; }
        public virtual int MaxChannelIndex { get { return ChannelToChannelIndex(MaxChannel); } }
        public virtual string ChannelText
        {
            get
            {
                string cu;
                string text;

                // Counts the decimal digits of MaxChannel to set the zero-pad width for Channel:
                // MaxChannel 999 gives Log10 2.9996 and so 3, while 1000 gives 4.
                int lc = (int)(Math.Log10(MaxChannel) + 1);


                if (IsChannel)
                    cu = "Ch";
                else
                    cu = "Hz";

                // Example: MaxChannel 12 gives a width of 2, so channel 7 on a channel-numbered
                // tuner prints as the TunerModeType name followed by ":07Ch".
                text = string.Format("{0}:{1:D" + lc + "}{2}", TunerMode, Channel, cu);


                return text;
            }
        }
        public abstract TunerModeType TunerMode { get; set; }
        public abstract TunerModeType AvailableTunerMode { get; }
        public abstract bool IsFrequency { [return: MarshalAs(UnmanagedType.U1)] get; }
        public abstract bool IsChannel { [return: MarshalAs(UnmanagedType.U1)] get; }
        public abstract int TuningGranularity { get; }

        /// <summary>
        /// キャリアを感知するかどうかを取得します。
        /// </summary>
        /// <returns>キャリアを感知した場合は true、それ以外の場合は false。</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool GetSignalPresent();

        /// <summary>
        /// 現在の電波の強度を取得します。
        /// </summary>
        /// <returns>電波の強度(dBuV)</returns>
        public abstract float GetSignalStrength();

        /// <summary>
        /// 現在のS/N比(信号雑音比)を取得します。
        /// </summary>
        /// <returns>S/N比(信号雑音比)。</returns>
        public abstract float GetSignalNoiseRatio();

        #endregion

        /// <summary>
        /// チャンネルを上または下に検索します。 
        /// </summary>
        /// <param name="up">検索する方向を UP の場合は true、DOWN の場合は false。</param>
        /// <param name="skip">検索する間隔。</param>
        /// <param name="notify">検索中の通知メソッド。</param>
        /// <param name="arg">通知メソッドのパラメータ。</param>
        public virtual void AutoScan([MarshalAs(UnmanagedType.U1)] bool up, int skip, ITuner.TunerNotifyEventHandler notify, object arg)
        {
            // A skip of 0 or less would keep the loop from ever reaching its end, so it is
            // rejected.
            if (skip < 1)
                throw new ArgumentOutOfRangeException("skip");

            // The starting channel is reported first; the callback can cancel by setting Cancel,
            // which throws out of the scan.
            OnNotfy(notify, this.Channel, arg, true);

            int step, s, highest, tmp, start;

            start = ChannelIndex;
            // highest is the number of indices and serves as the modulus, so the search wraps
            // around the band.
            highest = (MaxChannelIndex + 1);

            // step takes the values skip, 2*skip and so on up to the index count, so one pass
            // covers the band once; with skip 1 the last step lands back on the start index.
            for (step = skip; step < highest + 1; step += skip)
            {
                if (up) tmp = step;
                else tmp = -step;

                s = start + tmp;
                // Example with 12 indices: from start 10 searching up, the steps give 11, then 0,
                // 1 and so on; from start 1 searching down with skip 3, -2 % 12 is -2, which the
                // next line corrects to 10.
                s = s % highest;

                if (s < 0)
                    s = highest + s;

                ChannelIndex = s;

                // The scan stops at the first index with a carrier and leaves the tuner there,
                // with no notification for that channel; each index without a carrier is reported
                // before the scan moves on.
                if (this.GetSignalPresent())
                    break;
                else
                    OnNotfy(notify, this.Channel, arg, true);
            }
        }

        /// <summary>
        /// チャンネルを全走査します。
        /// </summary>
        /// <param name="skip">検索する間隔。</param>
        /// <param name="notify">検索中の通知メソッド。</param>
        /// <param name="arg">通知メソッドのパラメータ。</param>
        /// <returns>キャリアを感知したラジオ周波数または放送局番号を格納する配列。</returns>
        public virtual int[] FullScan(int skip, ITuner.TunerNotifyEventHandler notify, object arg)
        {
            // Same rule as AutoScan: with a step of 0 the loop would never advance.
            if (skip < 1)
                throw new ArgumentOutOfRangeException("skip");

            OnNotfy(notify, this.Channel, arg, true);

            var channels = new List<int>();

            uint step, s, highest, tmp;

            s = 0;
            // Indices are visited from 0 up to and including MaxChannelIndex, whatever the current
            // channel is.
            highest = (uint)MaxChannelIndex;
            tmp = 1;

            // tmp stays 1, so each step is skip: MaxChannelIndex 11 with skip 5 visits indices 0,
            // 5 and 10, and the tuner is left on the last one.
            for (step = s; step <= highest; step = step + tmp * (uint)skip)
            {
                ChannelIndex = (int)step;
                // The channel value, not the index, is recorded, in ascending index order; the
                // callback runs for every visited index, whether or not a carrier was found.
                if (this.GetSignalPresent())
                    channels.Add(Channel);

                OnNotfy(notify, this.Channel, arg, true);
            }

            return channels.ToArray();
        }

        /// <summary>
        /// Inverse of ChannelToChannelIndex: index 3 with granularity 2 and MinChannel 10 gives 16.
        /// </summary>
        protected int ChannelIndexToChannel(int value)
        {
            return (value * TuningGranularity) + MinChannel;
        }
        /// <summary>
        /// Integer division truncates, so a channel between steps maps down: channel 17 with
        /// MinChannel 10 and granularity 2 gives index 3.
        /// </summary>
        protected int ChannelToChannelIndex(int channel)
        {
            // A granularity of 0, which RokuonsanTuner reports when it has no tuner, maps every
            // channel to index 0 instead of dividing by zero.
            if (TuningGranularity == 0)
                return 0;
            else
                return (channel - MinChannel) / TuningGranularity;
        }

        protected void OnNotfy(ITuner.TunerNotifyEventHandler notify, int channel, object arg, [MarshalAs(UnmanagedType.U1)] bool canCancel)
        {
            ITuner.TunerNotifyEventArgs arge = null;

            // With no callback there is nothing to report and no way to cancel.
            if (notify != null)
            {
                arge = new ITuner.TunerNotifyEventArgs(channel, arg);
                notify(this, arge);

                // Cancelling surfaces as a TunerException, so a scan stops at once and its caller
                // must catch the exception; every call in this class passes true.
                if (canCancel)
                {
                    if (arge.Cancel)
                        throw new ITuner.TunerException("キャンセルされました。");
                }
            }
        }

        /// <summary>
        /// チューナプラグインクラスの一覧を取得します。
        /// </summary>
        /// <returns>チューナプラグインクラスの一覧。</returns>
        public static Type[] LoadTuner()
        {
            // Because the first result is cached, types added to the plugin directory afterwards
            // are not seen by later calls.
            if (_tunerTypes == null)
                _tunerTypes = PluginLoader<ITuner>.LoadPluginTypeDirectory();

            return _tunerTypes;
        }
        /// <summary>
        /// 特定のGUIDを持つチューナプラグインクラスを取得します。
        /// </summary>
        /// <param name="guid">プラグインGUID。</param>
        /// <returns>チューナプラグインクラス。</returns>
        public static Type LoadTuner(Guid guid)
        {
            Type[] types = null;
            Type type = null;

            // Guid.Empty never matches, so it returns null without loading the plugin list.
            if (guid != Guid.Empty)
            {
                types = LoadTuner();

                for (int n = 0; n < types.Length; n++)
                {
                    type = types[n];

                    // Matches on Type.GUID, the same value BaseTunerPlugin.PluginGuid returns; the
                    // first matching type in list order wins.
                    if (type.GUID == guid)
                        return type;
                }
            }

            return null;
        }

        /// <summary>
        /// 新しいチューナインスタンスを作成します。
        /// </summary>
        /// <param name="guid">チューナプラグインのGUID。</param>
        /// <returns>チューナのインスタンス。割り当てられなかった場合は null。</returns>
        public static ITuner CreateTuner(Guid guid)
        {
            Type type = null;

            type = BaseTuner.LoadTuner(guid);

            // An unknown GUID gives null rather than an exception.
            if (type == null)
                return null;

            try
            {
                // The type needs a public parameterless constructor.
                ITuner tuner = type.GetConstructor(Type.EmptyTypes).Invoke(null) as ITuner;
                return tuner;
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                // Reflection wraps any exception the constructor throws; rethrowing the inner
                // exception lets callers see the plugin's own exception type.
                throw ex.InnerException;
            }
        }
    }

    #region BaseTunerPlugin(BaseTunerの基本プロパティインプリメンテーション)

    /// <summary>
    /// チューナプラグインを実装する基本クラスです。
    /// </summary>
    public abstract class BaseTunerPlugin : ITunerPlugin
    {
        #region private

        /// <summary>
        /// A separate cache from BaseTuner's, filled with ITunerPlugin types by the first
        /// LoadTunerPlugin call.
        /// </summary>
        private static Type[] _tunerTypes = null;
        #endregion

        #region ITunerPlugin メンバ

        /// <summary>
        /// プラグインの名前を取得します。
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// プラグインの説明を取得します。
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// このチューナのプラグインGUIDを取得します。
        /// </summary>
        public virtual Guid PluginGuid
        {
            get
            {
                // The runtime type's GUID is the key LoadTunerPlugin(guid) compares against, so a
                // plugin's PluginGuid leads back to its class.
                return this.GetType().GUID;
            }
        }

        public virtual String SettingText
        {
            get
            {
                // The reverse of the setter: each Settings entry becomes one child element of a
                // flat root. No settings give null, so an empty profile value stays empty.
                Dictionary<string, string> sets = Settings;

                if (sets == null)
                    return null;

                StringBuilder sb = new StringBuilder();

                using (System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(sb))
                {
                    xml.WriteStartElement("TunerSetting");
                    foreach (KeyValuePair<string, string> item in sets)
                    {
                        xml.WriteElementString(item.Key, item.Value);
                    }
                    xml.WriteEndElement();
                }

                return sb.ToString();
            }
            // Null or empty text leaves the current settings alone, because Settings is then not
            // assigned.
            set
            {
                System.Xml.XmlTextReader xml;

                string value2;
                string name = null;

                Dictionary<string, string> sets = null;

                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        sets = new Dictionary<string, string>();

                        using (StringReader srea = new StringReader(value))
                        using (xml = new System.Xml.XmlTextReader(srea))
                        {
                            // With no resolver, external DTDs and entities named in the text are
                            // not fetched.
                            xml.XmlResolver = null;

                            // Example: <TunerSetting><Mode>2</Mode></TunerSetting> yields Mode =
                            // "2"; the root fails as a container element and is never stored.
                            if (xml.Read())
                            {
                                while (true)
                                {
                                    name = xml.Name;
                                    value2 = null;

                                    if (xml.IsStartElement())
                                    {
                                        try
                                        {
                                            // On success the reader has already moved past the
                                            // element, so value2 is non-null and the loop skips
                                            // the extra Read below.
                                            value2 = xml.ReadElementString(name);

                                            // An empty element gives an empty string and is not
                                            // stored; if an element name repeats, the later value
                                            // overwrites the earlier one.
                                            if (!string.IsNullOrEmpty(value2))
                                                sets[name] = value2;
                                        }
                                        catch (System.Xml.XmlException)
                                        {
                                            // 失敗したら無視
                                            // A container read stops on its first child element,
                                            // so the loop continues from there without advancing.
                                            // After a parse error the reader stays where it is,
                                            // so it is advanced (and the loop ends) as before.
                                            if (xml.NodeType == System.Xml.XmlNodeType.Element && xml.ReadState == System.Xml.ReadState.Interactive)
                                                value2 = string.Empty;
                                        }
                                    }

                                    // After a failed read not left on an element, or a non-start
                                    // node, advance by hand; otherwise the loop would stay on the
                                    // same node.
                                    if (value2 == null)
                                    {
                                        if (!xml.Read())
                                            break;
                                    }
                                }
                            }

                            // Reached only when the whole text parsed; if an XmlException escapes
                            // the loop, the outer catch leaves Settings unassigned. Text with no
                            // child elements assigns an empty dictionary.
                            Settings = sets;
                        }
                    }
                    catch (System.Xml.XmlException)
                    {
                        // 失敗したら無視
                    }
                }
            }
        }

        /// <summary>
        /// チューナの設定を行う為のダイアログボックスを表示します。
        /// </summary>
        /// <param name="dialogOwner">モーダルダイアログの親ウィンドウオブジェクト。</param>
        /// <returns>OK をクリックし、設定を反映させると DialogResult.OK、
        /// キャンセルをクリックし設定を反映させなかった場合は DialogResult.Cancel。</returns>
        public virtual System.Windows.Forms.DialogResult SettingTuner(System.Windows.Forms.IWin32Window dialogOwner)
        {
            // このままでは設定ができないので、
            // とりあえず、置換えて使ってくを推奨します。。
            return System.Windows.Forms.DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// 既定の設定辞書で設定を読み込みます。
        /// </summary>
        protected virtual Dictionary<string, string> Settings
        {
            // Returning null here makes SettingText return null, and the setter below discards
            // what it receives, so a plugin keeps settings through SettingText only if it
            // overrides both.
            get
            {
                // このままでは設定ができないので、
                // とりあえず、置換えて使ってくを推奨します。。
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// チューナプラグインクラスの一覧を取得します。
        /// </summary>
        /// <returns>チューナプラグインクラスの一覧。</returns>
        public static Type[] LoadTunerPlugin()
        {
            if (_tunerTypes == null)
                _tunerTypes = PluginLoader<ITunerPlugin>.LoadPluginTypeDirectory();
            return _tunerTypes;
        }
        /// <summary>
        /// 特定のGUIDを持つチューナプラグインクラスを取得します。
        /// </summary>
        /// <param name="guid">プラグインGUID。</param>
        /// <returns>チューナプラグインクラス。</returns>
        public static Type LoadTunerPlugin(Guid guid)
        {
            Type[] types = null;
            Type type = null;

            // Same lookup as BaseTuner.LoadTuner(Guid): Guid.Empty or no match gives null.
            if (guid != Guid.Empty)
            {
                types = LoadTunerPlugin();

                for (int n = 0; n < types.Length; n++)
                {
                    type = types[n];

                    if (type.GUID == guid)
                        return type;
                }
            }

            return null;
        }

        /// <summary>
        /// 新しいチューナインスタンスを作成します。
        /// </summary>
        /// <param name="guid">チューナプラグインのGUID。</param>
        /// <returns>チューナのインスタンス。割り当てられなかった場合は null。</returns>
        public static ITunerPlugin CreateTunerPlugin(Guid guid)
        {
            var type = LoadTunerPlugin(guid);

            if (type == null)
                return null;

            try
            {
                ITunerPlugin tuner = type.GetConstructor(Type.EmptyTypes).Invoke(null) as ITunerPlugin;
                return tuner;
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// The static CreateTuner below calls this only after it has applied SettingText.
        /// </summary>
        public abstract ITuner CreateTuner();

        /// <summary>
        /// プロファイルのチューナ設定から、チューナプラグインを通してチューナを作成します。
        /// </summary>
        /// <param name="guid">チューナプラグインのGUID (ProfileSetting.TunerGuid)。</param>
        /// <param name="settingText">チューナプラグインの設定 (ProfileSetting.TunerSetting)。</param>
        /// <returns>チューナのインスタンス。プラグインが見つからない場合は null。</returns>
        public static ITuner CreateTuner(Guid guid, string settingText)
        {
            ITunerPlugin plugin = CreateTunerPlugin(guid);

            if (plugin == null)
                return null;

            // Settings go in before CreateTuner so the new tuner is built from the stored profile
            // values; a null or empty settingText leaves the plugin's defaults in place.
            plugin.SettingText = settingText;
            return plugin.CreateTuner();
        }
    }

    #endregion
    /// <summary>
    /// Rokuonsanのチューナ機能を提供します。
    /// </summary>
    public class RokuonsanTuner : BaseTuner, INotifyPropertyChanged
    {
        #region private

        // チューナ
        private ITuner _tuner;
        #endregion

        #region public

        /// <summary>
        /// Null until SetTuner receives a tuner; each member below checks it and falls back to a
        /// neutral value, except IsChannel, which throws.
        /// </summary>
        private ITuner Tuner{get{return this._tuner;}}
        public bool IsTuner{[return: MarshalAs(UnmanagedType.U1)]get{return Tuner != null;}}
        public override TunerModeType TunerMode
        {
            get
            {
                if (Tuner != null)
                    return Tuner.TunerMode;
                else
                    return TunerModeType.Non;
            }
            set
            {
                // Every bit of the requested mode must be present in AvailableTunerMode, so a mode
                // this tuner does not offer is rejected before anything changes.
                if ((AvailableTunerMode & value) != value)
                    throw new RokuonsanException("指定されたモードはは現在のチューナで対応しないモードです。");

                // With no tuner, or when the mode is unchanged, nothing is set and no event is
                // raised.
                if (Tuner != null && Tuner.TunerMode != value)
                {
                    try
                    {
                        Tuner.TunerMode = value;
                    }
                    catch (ITuner.TunerException ex)
                    {
                        throw new RokuonsanException("チューナモードを設定出来ませんでした。", ex);
                    }

                    // A mode change can alter the range and the index mapping, so all of these
                    // properties and the channel ones are announced.
                    CallPropertyChangedEvent_TunerMode();
                }
            }
        }
        public override int Channel
        {
            get
            {
                if (IsTuner) return Tuner.Channel;
                else return 0;
            }
            set
            {
                // Without a tuner the value is dropped silently.
                if (IsTuner)
                {
                    if (Tuner.Channel != value)
                    {
                        try
                        {
                            // The range is checked against the wrapped tuner's MinChannel and
                            // MaxChannel; this RokuonsanException is not a TunerException, so it
                            // passes the catch below unchanged.
                            if (value < Tuner.MinChannel || value > Tuner.MaxChannel)
                                throw new RokuonsanException("指定されたチャンネルは現在のチューナで対応しない周波数です。");

                            Tuner.Channel = value;
                        }
                        catch (ITuner.TunerException ex)
                        {
                            throw new RokuonsanException("チャンネルが設定出来ませんでした。", ex);
                        }

                        // Raised only after the tuner has accepted the value.
                        CallPropertyChangedEvent_Channel();
                    }
                }
            }
        }

        public override string ChannelText
        {
            get
            {
                if (IsTuner)
                    return Tuner.ChannelText;
                else
                    return "チューナー無し";
            }
        }

        public override int TuningGranularity
        {
            get
            {
                if (Tuner != null)
                    return Tuner.TuningGranularity;
                else
                    return 0;
            }
        }

        public override int MinChannel
        {
            get
            {
                if (IsTuner)
                    return Tuner.MinChannel;
                else
                    return 0;
            }
        }

        public override int MaxChannel
        {
            get
            {
                if (IsTuner)
                    return Tuner.MaxChannel;
                else
                    return 0;
            }
        }

        public override bool IsChannel
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Because of this throw, IsFrequency also throws when no tuner is set.
                if (!IsTuner)
                    throw new RokuonsanException("チューナーがありません。");

                return Tuner.IsChannel;
            }
        }

        public override bool IsFrequency
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return !IsChannel;
            }
        }

        public override TunerModeType AvailableTunerMode
        {
            get
            {
                if (Tuner != null)
                    return Tuner.AvailableTunerMode;
                else
                    return TunerModeType.Non;
            }
        }

        public override void AutoScan([MarshalAs(UnmanagedType.U1)] bool up, int skip, ITuner.TunerNotifyEventHandler notify, object arg)
        {
            if (IsTuner)
            {
                // Uses the wrapped tuner's own scan rather than the BaseTuner version, then
                // announces the channel properties because the channel has moved; a cancelled scan
                // throws before that announcement.
                Tuner.AutoScan(up, skip, notify, arg);
                CallPropertyChangedEvent_Channel();
            }
        }

        public override int[] FullScan(int skip, ITuner.TunerNotifyEventHandler notify, object arg)
        {
            int[] stations = null;

            // Without a tuner the result is null, not an empty array, so callers must check for
            // it.
            if (IsTuner)
            {
                stations = Tuner.FullScan(skip, notify, arg);
                CallPropertyChangedEvent_Channel();
            }

            return stations;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetSignalPresent()
        {
            if (Tuner != null)
                return Tuner.GetSignalPresent();
            else
                return false;
        }

        public override float GetSignalStrength()
        {
            if (Tuner != null)
                return Tuner.GetSignalStrength();
            else
                return 0;
        }

        public override float GetSignalNoiseRatio()
        {
            if (Tuner != null)
                return Tuner.GetSignalNoiseRatio();
            else
                return 0;
        }

        public void SetTuner(ITuner tuner)
        {
            #region SetTuner

            // Passing the tuner already held does nothing, so that tuner is not disposed.
            if (this._tuner != tuner)
            {
                if (this._tuner != null)
                {
                    // This object owns the tuner it holds: the old one is disposed when it is
                    // replaced, including when null is passed to clear it.
                    var dtuner = this._tuner as IDisposable;

                    if (dtuner != null)
                        dtuner.Dispose();

                    this._tuner = null;
                }

                this._tuner = tuner;

                // A null property name tells listeners that all properties may have changed.
                CallPropertyChangedEvent();

            }

            #endregion

        }
        #endregion

        #region コンストラクタ

        public RokuonsanTuner()
            : base()
        {
        }

        #endregion

        #region INotifyPropertyChanged プロパティ

        private void CallPropertyChangedEvent_TunerMode()
        {
            CallPropertyChangedEvent("TunerMode");
            CallPropertyChangedEvent("TuningGranularity");
            CallPropertyChangedEvent("MinChannel");
            CallPropertyChangedEvent("MaxChannel");
            CallPropertyChangedEvent("MaxChannelIndex");
            CallPropertyChangedEvent("ChannelIndexCount");
            CallPropertyChangedEvent("IsFrequency");
            CallPropertyChangedEvent("IsChannel");
            CallPropertyChangedEvent_Channel();
        }
        /// <summary>
        /// Channel, ChannelIndex and ChannelText all derive from the current channel, so they are
        /// raised together.
        /// </summary>
        private void CallPropertyChangedEvent_Channel()
        {
            CallPropertyChangedEvent("Channel");
            CallPropertyChangedEvent("ChannelIndex");
            CallPropertyChangedEvent("ChannelText");
        }
        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected void CallPropertyChangedEvent(string name)
        {
            // With no handlers attached, no event arguments are created.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        protected void CallPropertyChangedEvent()
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(null));
        }
        #endregion
    }
}
