/*
 * Manages a set of capture devices (profiles), along with channel, compressor and external-tool
 * settings, for recording and preview. RokuonsanDeviceList attaches each added device to the
 * shared synchronizing object and the channel list, copies the capture's current output settings
 * onto it, and subscribes to its events. It also turns list changes into property-change
 * notifications on the capture, and RokuonsanChannelList does the same bookkeeping for channels.
 * Setting one of the overridden output properties on the capture pushes the value to every device,
 * and CurrentDevice picks the device that the CurrentDevice_ properties forward to. When a timed
 * recording stops, one work item is queued on that device's worker thread to run the configured
 * completion action: exit, shutdown, suspend or hibernate. SaveProfile and LoadProfile convert
 * between these lists and a RokuonsanProfile, linking each device to its compressor by list index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DorteRa;
using DorteRa.Core;

//静音さんコアクラス

namespace RokuonsanCore
{
    /// <summary>録音・視聴を行います。</summary>
    public partial class RokuonsanCapture : RokuonsanDeviceSetting, IDisposable
    {
        /// <summary>
        /// Keeps every device it holds attached to the owning capture. Inserting a device hooks it
        /// up, and replacing or removing a device unhooks the old one. Replacing or removing the
        /// device that is CurrentDevice also clears CurrentDevice, so the capture never keeps
        /// pointing at a device that has left this list.
        /// </summary>
        public class RokuonsanDeviceList : BindingListEx<RokuonsanDevice_Scheduler>
        {
            #region フィールド

            /// <summary>
            /// Owning capture. New devices copy their settings from it, and this list updates its
            /// CurrentDevice and raises its property notifications.
            /// </summary>
            protected RokuonsanCapture _capture;

            #endregion

            #region コンストラクタ

            public RokuonsanDeviceList(RokuonsanCapture capture)
            {
                _capture = capture;
                if (capture == null) { throw new ArgumentNullException("capture"); }
            }

            #endregion

            #region メソッド

            #region protected

            /// <summary>
            /// The base insert runs first, so the device is already in the list when Install copies
            /// settings and subscribes to its events.
            /// </summary>
            protected override void InsertItem(int index, RokuonsanDevice_Scheduler item)
            {
                base.InsertItem(index, item);
                //値
                this.Install(item);
            }

            /// <summary>
            /// The outgoing device is read before the base replace overwrites the slot, because
            /// afterwards it can no longer be reached by index.
            /// </summary>
            protected override void SetItem(int index, RokuonsanDevice_Scheduler item)
            {
                RokuonsanDevice_Scheduler old = null;
                //前の値
                old = this[index];

                base.SetItem(index, item);

                //前の値
                this.Uninstall(old);
                //値
                this.Install(item);

                // Clearing CurrentDevice goes through its setter. In Off or After mode this stops
                // preview on the replaced device, and with a null new value nothing is restarted.
                if (object.ReferenceEquals(old, _capture.CurrentDevice))
                {
                    _capture.CurrentDevice = null;
                }
            }

            /// <summary>
            /// Same order as SetItem: capture the outgoing device, remove it, unhook it, then drop
            /// it as CurrentDevice if it was the current one.
            /// </summary>
            protected override void RemoveItem(int index)
            {
                RokuonsanDevice_Scheduler old = null;
                //前の値
                old = this[index];

                base.RemoveItem(index);

                //前の値
                this.Uninstall(old);

                if (object.ReferenceEquals(old, _capture.CurrentDevice))
                {
                    _capture.CurrentDevice = null;
                }
            }

            /// <summary>すべての要素を削除します。</summary>
            protected override void ClearItems()
            {
                // Snapshot taken before the base clear empties the list; afterwards the array is
                // the only way to reach the removed devices to unhook them.
                RokuonsanDevice_Scheduler[] array = this.ToArray();
                base.ClearItems();
                //前の値
                foreach (RokuonsanDevice_Scheduler old in array)
                {
                    this.Uninstall(old);
                }

                // Set without a check because every device has just left the list, including
                // whichever one was current.
                _capture.CurrentDevice = null;
            }

            /// <summary>
            /// Gives a new device the capture's present values, so a device added late starts with
            /// the same settings the capture's overridden setters later push to all devices. The
            /// event subscription made here is what routes recording stops and timer stops back to
            /// the capture.
            /// </summary>
            private void Install(RokuonsanDevice_Scheduler c)
            {
                c.SynchronizingObject = _capture._synchronizingObject;
                c.RokuonsanEvent += new RokuonsanEventHandler(this.Device_RokuonsanEvent);
                c.ChannelNameSpace = _capture.ChannelList;
                c.Volume = _capture.Volume;
                c.OutputDevice = _capture.OutputDevice;
                c.SaveDirectory = _capture.SaveDirectory;
                c.MaxFileNameLength = _capture.MaxFileNameLength;
                c.OutputRecordingDevice = _capture.OutputRecordingDevice;
                c.GraphErrorStop = _capture.GraphErrorStop;
                c.AddiTunesPlayList = _capture.AddiTunesPlayList;
                c.iTunesTag = _capture.iTunesTag;
                c.DefaultiTunesPlayListName = _capture.DefaultiTunesPlayListName;
            }

            /// <summary>
            /// Only the synchronizing object, the channel namespace and the event subscription are
            /// undone. The copied output settings stay on the detached device.
            /// </summary>
            private void Uninstall(RokuonsanDevice_Scheduler c)
            {
                c.SynchronizingObject = null;
                c.ChannelNameSpace = null;
                c.RokuonsanEvent -= new RokuonsanEventHandler(this.Device_RokuonsanEvent);
            }

            /// <summary>
            /// Two independent switches run on every change. The first refreshes the aggregate _All
            /// properties. The second maps a changed item property to the matching CurrentDevice_
            /// notification, without checking whether the changed item is the current device. The
            /// base call comes last, so the capture's notifications go out before this list's own
            /// ListChanged subscribers run.
            /// </summary>
            protected override void OnListChanged(ListChangedEventArgs e)
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemChanged:
                        // A null descriptor means the item changed without naming a property, so
                        // both aggregate values are refreshed.
                        if (e.PropertyDescriptor == null)
                        {
                            _capture.CallPropertyChangedEvent_All();
                        }
                        else if (e.PropertyDescriptor.Name == "IsEnabledAction")
                        {
                            _capture.CallPropertyChangedEvent("IsEnabledEdit_All");
                        }
                        else if (e.PropertyDescriptor.Name == "StateType")
                        {
                            _capture.CallPropertyChangedEvent("StateType_All");
                        }
                        break;
                    // These change which devices are in the list, so IsEnabledEdit_All and
                    // StateType_All may both have new values.
                    case ListChangedType.Reset:
                    case ListChangedType.ItemAdded:
                    case ListChangedType.ItemDeleted:
                        _capture.CallPropertyChangedEvent_All();
                        break;
                }

                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemChanged:
                        // Again a change not tied to one property, so every CurrentDevice_ name is
                        // raised at once.
                        if (e.PropertyDescriptor == null)
                        {
                            _capture.CallPropertyChangedEvent_CurrentDevice();
                        }
                        else if (e.PropertyDescriptor.Name == "CurrentCompressorSetting")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_CurrentCompressorSetting");
                        }
                        else if (e.PropertyDescriptor.Name == "CurrentChannel")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_CurrentChannel");
                        }
                        else if (e.PropertyDescriptor.Name == "Tuner")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_Tuner");
                        }
                        else if (e.PropertyDescriptor.Name == "IsPreview")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsPreview");
                        }
                        else if (e.PropertyDescriptor.Name == "IsRecording")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsRecording");
                        }
                        else if (e.PropertyDescriptor.Name == "IsEnabledAction")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsEnabledAction");
                        }
                        else if (e.PropertyDescriptor.Name == "IsEnabledEditRecordingTimer")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsEnabledEditRecordingTimer");
                        }
                        else if (e.PropertyDescriptor.Name == "IsEnabledTuning")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsEnabledTuning");
                        }
                        else if (e.PropertyDescriptor.Name == "IsEnabledAudioMode")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsEnabledAudioMode");
                        }
                        else if (e.PropertyDescriptor.Name == "IsRecordingTimer")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_IsRecordingTimer");
                        }
                        else if (e.PropertyDescriptor.Name == "GraphTime")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_GraphTime");
                        }
                        else if (e.PropertyDescriptor.Name == "RecordingTimerSetting")
                        {
                            _capture.CallPropertyChangedEvent("CurrentDevice_RecordingTimerSetting");
                        }
                        break;
                }

                base.OnListChanged(e);
            }

            /// <summary>
            /// Handles events from every attached device, then always forwards the event to the
            /// capture's RokuonsanEvent subscribers with the original device as sender.
            /// </summary>
            private void Device_RokuonsanEvent(object sender, RokuonsanEventArgs e)
            {
                switch (e.EventType)
                {
                    case RokuonsanEventType.RecordingStop:
                        // The cast throws InvalidCastException if a RecordingStop event carries
                        // data of another type.
                        RokuonsanRecordingEventArgs args = (RokuonsanRecordingEventArgs)e.Data;
                        string recordingTitle = args.Path;

                        // The path is appended and the oldest entries at index 0 are dropped until
                        // the count fits. For example, with MaxLogCount 10 and 10 entries already
                        // stored, the 11th path is added and the first one removed. With
                        // MaxLogCount 0 the list is emptied right after each add.
                        _capture.RecordedFiles.Add(recordingTitle);
                        while (_capture.RecordedFiles.Count > _capture.MaxLogCount)
                        {
                            _capture.RecordedFiles.RemoveAt(0);
                        }
                        break;
                    case RokuonsanEventType.RecordingTimerStop:
                        // The completion action is scheduled only when the sender really is a
                        // device, since the schedule is queued on that device's worker thread.
                        RokuonsanDevice_Scheduler device = sender as RokuonsanDevice_Scheduler;

                        if (device != null)
                        {
                            //次の予約を行う。
                            _capture.AddScheduleCompleteAction(device);
                        }
                        break;
                }
                _capture.OnRokuonsanEvent(sender, e);
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Channel list that devices receive as their IChannelNameSpace through ChannelNameSpace.
        /// Every insert, replace, remove and clear raises Update once the channel has been hooked
        /// or unhooked. ListChangedAfter is raised once the base list notification has finished.
        /// </summary>
        public class RokuonsanChannelList : SortableBindingList<RokuonsanChannel>, IChannelNameSpace
        {
            #region フィールド

            /// <summary>
            /// Owning capture, whose synchronizing object each channel gets while it is in the
            /// list.
            /// </summary>
            protected RokuonsanCapture _capture;

            #endregion

            #region イベント

            /// <summary>
            /// Raised from OnListChanged only after the base notification has run, so its handlers
            /// see the change after ordinary ListChanged subscribers have.
            /// </summary>
            public event ListChangedEventHandler ListChangedAfter;

            #endregion

            #region コンストラクタ

            public RokuonsanChannelList(RokuonsanCapture capture)
            {
                _capture = capture;
                if (capture == null) { throw new ArgumentNullException("capture"); }
                // The sort is requested while the list is still empty, so it is set before any
                // channel is added.
                ApplySort("Hashcode", ListSortDirection.Ascending);
            }

            #endregion

            #region メソッド

            #region public

            #region IChannelNameSpace メンバ

            /// <summary>
            /// IChannelNameSpace event, raised through OnUpdate after each change to the list's
            /// membership.
            /// </summary>
            public virtual event EventHandler Update;

            #endregion

            #endregion

            #region protected

            /// <summary>
            /// Update is raised only after the base insert and Install, so handlers find the new
            /// channel in the list with its synchronizing object already set.
            /// </summary>
            protected override void InsertItem(int index, RokuonsanChannel item)
            {
                base.InsertItem(index, item);
                //値
                this.Install(item);
                this.OnUpdate(this, new EventArgs());
            }

            /// <summary>
            /// The old channel is read before the base replace overwrites it so it can be unhooked
            /// afterwards.
            /// </summary>
            protected override void SetItem(int index, RokuonsanChannel item)
            {
                RokuonsanChannel old = null;
                //前の値
                old = this[index];

                base.SetItem(index, item);

                //前の値
                this.Uninstall(old);
                //値
                this.Install(item);
                this.OnUpdate(this, new EventArgs());
            }

            protected override void RemoveItem(int index)
            {
                RokuonsanChannel old = null;
                //前の値
                old = this[index];

                // The channel is taken out of the list before it is unhooked and before Update is
                // raised.
                base.RemoveItem(index);

                //前の値
                this.Uninstall(old);
                this.OnUpdate(this, new EventArgs());
            }

            /// <summary>すべての要素を削除します。</summary>
            protected override void ClearItems()
            {
                // Copy made before the base clear so the removed channels can still be unhooked.
                RokuonsanChannel[] array = this.ToArray();
                base.ClearItems();
                //前の値
                foreach (RokuonsanChannel old in array)
                {
                    this.Uninstall(old);
                }
                this.OnUpdate(this, new EventArgs());
            }

            /// <summary>
            /// Only the synchronizing object is cleared; nothing else on the channel is changed.
            /// </summary>
            private void Uninstall(RokuonsanChannel c)
            {
                c.SynchronizingObject = null;
            }

            private void Install(RokuonsanChannel c)
            {
                c.SynchronizingObject = _capture._synchronizingObject;
            }

            protected override void OnListChanged(ListChangedEventArgs e)
            {
                // Base notification first, then ListChangedAfter with the same arguments.
                base.OnListChanged(e);
                OnListChangedAfter(this, e);
            }

            protected void OnListChangedAfter(object sender, ListChangedEventArgs e)
            {
                // The delegate is copied to a local so an unsubscribe between the null check and
                // the call cannot leave it null.
                ListChangedEventHandler handler = ListChangedAfter;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

            protected virtual void OnUpdate(object sender, EventArgs e)
            {
                // Same local-copy pattern as OnListChangedAfter.
                EventHandler handler = Update;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

            #endregion

            #region public virtual

            /// <summary>指定した条件に一致するRokuonsanChannelを返します。</summary> 
            /// <remarks>見つからない場合は null を返します。</remarks>
            public virtual RokuonsanChannel GetChannelSetting(TunerModeType mode, int channel)
            {
                // TunerModeType.Non never matches, even if channels are stored with that mode.
                if (mode != TunerModeType.Non)
                {
                    //一致したらRokuonsanChannelのインスタンスを返す
                    foreach (RokuonsanChannel item in this)
                    {
                        // Items are scanned in current list order and the first one matching both
                        // mode and channel is returned, so a later duplicate is never found.
                        if (item.TunerMode == mode)
                        {
                            if (item.Channel == channel)
                            {
                                return item;
                            }
                        }
                    }
                }
                //一つも一致しなかったらnullを返す
                return null;
            }

            #endregion

            #endregion
        }

        private class AudioInputMixerData
        {
            public string Name;
            public AudioInputMixerHandle AudioInputMixer;
            public int Enabled;
        }

        #region staticフィールド

        /// <summary>テレビチューナ</summary>
        private static RokuonsanTuner _tuner = new RokuonsanTuner();

        /// <summary>オーディオキャプチャデバイスの分類 (CLSID_AudioInputDeviceCategory)</summary>
        private static readonly Guid CLSID_AudioInputDeviceCategory = new Guid("33D9A762-90C8-11d0-BD43-00A0C911CE86");

        /// <summary>ビデオキャプチャデバイスの分類 (CLSID_VideoInputDeviceCategory)</summary>
        private static readonly Guid CLSID_VideoInputDeviceCategory = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");

        /// <summary>
        /// Key object that marks the completion-action work item on a device's worker thread. It is
        /// static, so every capture instance uses the same key.
        /// </summary>
        private static object _addScheduleCompleteActionID = new object();

        #endregion

        #region フィールド

        /// <summary>
        /// Upper bound on RecordedFiles, applied each time a recording stops.
        /// </summary>
        private int _maxLogCount = 10;
        private List<string> _recordedFiles = new List<string>();
        /// <summary>
        /// With After as the default, preview follows the selection from one device to the next.
        /// </summary>
        private DeviceChangePreviewMode _deviceChangePreview = DeviceChangePreviewMode.After;
        private ScheduleCompleteAction _scheduleAction;
        /// <summary>
        /// Given to every device and channel while they are in the lists, so their events can be
        /// marshalled through it.
        /// </summary>
        private ISynchronizeInvoke _synchronizingObject;
        /// <summary>
        /// May be null, and when set it is expected to be a member of ProfileSettingList. The list
        /// clears it whenever that device is replaced, removed or cleared.
        /// </summary>
        private RokuonsanDevice_Scheduler _currentDevice;
        private RokuonsanDeviceList _profileSettingList;
        private BindingListEx<CompressorSetting> _compressorSettingList;
        private RokuonsanChannelList _channelList;
        private BindingListEx<ExternalToolSetting> _externalToolSettingList;

        #endregion

        #region イベント

        /// <summary>静音さんイベントが発生するときに発生します。</summary>
        public event RokuonsanEventHandler RokuonsanEvent;

        /// <summary>予約実行後のコンプリートアクション実行中に発生します。</summary>
        public event System.ComponentModel.CancelEventHandler SchedulableCompleteActioning;

        #endregion

        #region 自前プロパティ

        /// <summary>コントロールします。</summary>
        public RokuonsanDevice_Scheduler CurrentDevice
        {
            get { return _currentDevice; }
            // Example: with mode After and device A previewing, setting B stops A's preview,
            // stores B, raises the notifications, then starts preview on B. With Off, A is stopped
            // and B is not started. Any other mode leaves A running and B untouched, because
            // isPreview stays false. Starting B is not wrapped in try, so a RokuonsanException
            // there surfaces after the switch has already happened.
            set
            {
                if (!object.ReferenceEquals(CurrentDevice, value))
                {
                    bool isPreview = false;
                    if (CurrentDevice != null)
                    {
                        // In Off and After modes, preview on the outgoing device is turned off
                        // before the switch. Any other mode leaves it running. Errors while
                        // stopping are swallowed so the switch still happens.
                        switch (DeviceChangePreview)
                        {
                            case DeviceChangePreviewMode.Off:
                            case DeviceChangePreviewMode.After:
                                try
                                {
                                    isPreview = CurrentDevice.IsPreview;
                                    if (isPreview)
                                    {
                                        CurrentDevice.SetPreview(false);
                                    }
                                }
                                catch (RokuonsanException) { }
                                break;
                        }
                    }

                    // Stored before the notifications so handlers that read the CurrentDevice_
                    // properties already see the new device.
                    _currentDevice = value;

                    // Raises every CurrentDevice_ name, because each of them now forwards to a
                    // different device or to the no-device default.
                    CallPropertyChangedEvent_CurrentDevice();
                    CallPropertyChangedEvent("CurrentDevice");
                    if (isPreview && (DeviceChangePreview == DeviceChangePreviewMode.After) && CurrentDevice != null)
                    {
                        CurrentDevice.SetPreview(true);
                    }
                }
            }
        }

        /// <summary>プロフィール一覧を取得します。</summary>
        public RokuonsanDeviceList ProfileSettingList
        {
            get { return _profileSettingList; }
        }

        /// <summary>コンプレッサ一覧を取得します。</summary>
        public BindingListEx<CompressorSetting> CompressorSettingList
        {
            get { return _compressorSettingList; }
        }
        /// <summary>チャンネル設定一覧を取得します。</summary>
        public RokuonsanChannelList ChannelList
        {
            get { return _channelList; }
        }

        /// <summary>外部ツールの設定一覧を取得します。</summary>
        public BindingListEx<ExternalToolSetting> ExternalToolSettingList
        {
            get { return _externalToolSettingList; }
        }

        /// <summary>
        /// Cap on the number of RecordedFiles entries. Lowering it does not trim the list at once;
        /// the trim happens at the next RecordingStop event.
        /// </summary>
        public int MaxLogCount
        {
            get { return _maxLogCount; }
            set
            {
                if (value != MaxLogCount)
                {
                    // Checked only after the equality test, so setting the current value never
                    // throws; any negative new value does.
                    if (value < 0) { throw new ArgumentOutOfRangeException("MaxLogCount"); }

                    _maxLogCount = value;

                    CallPropertyChangedEvent("MaxLogCount");
                }
            }
        }

        /// <summary>録音完了ファイル名リストです。</summary>
        public List<string> RecordedFiles
        {
            // Returns the live list, oldest path at index 0, so any change a caller makes shows up
            // in later trimming.
            get { return _recordedFiles; }
        }

        public DeviceChangePreviewMode DeviceChangePreview
        {
            get { return _deviceChangePreview; }
            set
            {
                if (value != DeviceChangePreview)
                {
                    _deviceChangePreview = value;

                    CallPropertyChangedEvent("DeviceChangePreview");
                }
            }
        }

        /// <summary>
        /// Read by the worker-thread handler at the moment it runs, not when the timer stops.
        /// Unlike the other setters it raises no property-changed notification.
        /// </summary>
        public ScheduleCompleteAction ScheduleAction
        {
            get { return _scheduleAction; }
            set
            {
                if (ScheduleAction != value)
                {
                    _scheduleAction = value;
                }
            }
        }

        #endregion

        #region RokuonsanDeviceSettingのオーバーライドプロパティ

        /// <summary>
        /// Stores the value in the base, then pushes it to each device. A RokuonsanException from
        /// one device is swallowed so the remaining devices still receive the value. The getter is
        /// inherited unchanged.
        /// </summary>
        public override int Volume
        {
            set
            {
                if (value != Volume)
                {
                    base.Volume = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        try
                        {
                            item.Volume = value;
                        }
                        catch (RokuonsanException) { }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as Volume: base value first, then every device, with per-device
        /// RokuonsanException ignored.
        /// </summary>
        public override string OutputDevice
        {
            set
            {
                if (OutputDevice != value)
                {
                    base.OutputDevice = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        try
                        {
                            item.OutputDevice = value;
                        }
                        catch (RokuonsanException) { }
                    }
                }
            }
        }

        /// <summary>
        /// No exceptions are caught here, so a device that throws ends the loop and the devices
        /// after it keep their previous directory. The base value has already changed by then.
        /// </summary>
        public override string SaveDirectory
        {
            set
            {
                if (SaveDirectory != value)
                {
                    base.SaveDirectory = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.SaveDirectory = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same push-to-all pattern without exception handling. Devices added later get the value
        /// through Install.
        /// </summary>
        public override int MaxFileNameLength
        {
            set
            {
                if (value != MaxFileNameLength)
                {
                    base.MaxFileNameLength = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.MaxFileNameLength = value;
                    }
                }
            }
        }

        /// <summary>
        /// Base value first, then every current device; later devices receive it in Install.
        /// </summary>
        public override string OutputRecordingDevice
        {
            set
            {
                if (OutputRecordingDevice != value)
                {
                    base.OutputRecordingDevice = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.OutputRecordingDevice = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same propagation as the other output settings; an exception from a device stops the
        /// loop.
        /// </summary>
        public override bool GraphErrorStop
        {
            set
            {
                if (GraphErrorStop != value)
                {
                    base.GraphErrorStop = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.GraphErrorStop = value;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the flag to each device; any devices added afterwards copy it in Install.
        /// </summary>
        public override bool AddiTunesPlayList
        {
            set
            {
                if (AddiTunesPlayList != value)
                {
                    base.AddiTunesPlayList = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.AddiTunesPlayList = value;
                    }
                }
            }
        }

        /// <summary>
        /// Compared with != before storing, so assigning an equal tag value does not touch the
        /// devices.
        /// </summary>
        public override iTunesRegisterTag iTunesTag
        {
            set
            {
                if (iTunesTag != value)
                {
                    base.iTunesTag = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.iTunesTag = value;
                    }
                }
            }
        }

        /// <summary>
        /// Last of the propagated settings. Each of these overridden properties matches one
        /// assignment in Install, so existing and future devices agree.
        /// </summary>
        public override string DefaultiTunesPlayListName
        {
            set
            {
                if (DefaultiTunesPlayListName != value)
                {
                    base.DefaultiTunesPlayListName = value;

                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        item.DefaultiTunesPlayListName = value;
                    }
                }
            }
        }

        #endregion

        #region RokuonsanCaptureのプロパティ

        #region コントロール対象

        /// <summary>操作対象デバイスの圧縮設定を取得または設定します。</summary>
        public CompressorSetting CurrentDevice_CurrentCompressorSetting
        {
            // Like every CurrentDevice_ property below, this forwards to CurrentDevice and falls
            // back to a default when none is selected; here the default is null.
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return null;
                }
                else
                {
                    return this.CurrentDevice.CurrentCompressorSetting; 
                }
            }
            // With no current device the assignment is silently dropped.
            set
            {
                if (this.CurrentDevice != null)
                {
                    this.CurrentDevice.CurrentCompressorSetting = value;
                }
            }
        }

        /// <summary>操作対象デバイスのチャンネル設定を取得または設定します。</summary>
        public RokuonsanChannel CurrentDevice_CurrentChannel
        {
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return null;
                }
                else
                { 
                    return this.CurrentDevice.CurrentChannel; 
                }
            }
            // Dropped when no device is selected, like the compressor setter.
            set
            {
                if (this.CurrentDevice != null)
                {
                    this.CurrentDevice.CurrentChannel = value; 
                }
            }
        }

        /// <summary>操作対象デバイスのチューナーを取得します。</summary>
        public RokuonsanTuner CurrentDevice_Tuner
        { 
            // Never returns null while no device is selected: the shared static tuner stands in.
            // Whether a device's own Tuner can be null depends on the device.
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return _tuner;
                }
                else
                {
                    return this.CurrentDevice.Tuner; 
                }
            }
        }

        /// <summary>操作対象デバイスがプレビュー中であるかどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsPreview 
        { 
            // false without a current device, so bound controls show not-previewing.
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsPreview; 
                }
            }
        }

        /// <summary>操作対象デバイスが録音中であるかどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsRecording 
        { 
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsRecording; 
                }
            }
        }

        /// <summary>操作対象デバイスがAction可能な状態であるかどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsEnabledAction 
        { 
            // false without a current device, so anything bound to it is disabled until a device
            // is chosen.
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsEnabledAction;
                }
            }
        }

        /// <summary>操作対象デバイスが録音予約に対して可能な状態であるかどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsEnabledEditRecordingTimer 
        { 
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsEnabledEditRecordingTimer;
                }
            }
        }

        /// <summary>操作対象デバイスがチューナー設定可能な状態であるかどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsEnabledTuning 
        { 
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsEnabledTuning; 
                }
            }
        }

        /// <summary>操作対象デバイスがオーディオモードの設定のコントロールが可能かどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsEnabledAudioMode 
        { 
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsEnabledAudioMode;
                }
            }
        }

        /// <summary>操作対象デバイスが録音時間予約中であるかどうかの状態を取得します。</summary>
        public bool CurrentDevice_IsRecordingTimer 
        { 
            get 
            {
                if (this.CurrentDevice == null)
                {
                    return false;
                }
                else
                {
                    return this.CurrentDevice.IsRecordingTimer; 
                }
            }
        }

        /// <summary>操作対象デバイスのグラフに設定されている時間を取得します。</summary>
        public ValueType CurrentDevice_GraphTime 
        {
            // The device's time is returned boxed as ValueType, which allows null to mean no
            // device is selected.
            get
            {
                if (this.CurrentDevice == null)
                {
                    return null;
                }
                else
                {
                    return this.CurrentDevice.GraphTime;
                }
            }
        }

        /// <summary>操作対象デバイスの録音時間予約の設定を取得します。</summary>
        public RokuonsanDevice_Scheduler.TimerSetting CurrentDevice_RecordingTimerSetting
        {
            get
            {
                if (this.CurrentDevice == null)
                {
                    return null;
                }
                else
                {
                    return this.CurrentDevice.RecordingTimerSetting;
                }
            }
        }

        #endregion

        #region 一括操作

        /// <summary>現在のプロファイル操作が一括で可能かどうかの状態を取得します。</summary>
        public bool IsEnabledEdit_All
        {
            // true only when every device allows action. An empty list yields true.
            get
            {
                foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                {
                    if (!item.IsEnabledAction)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>現在のプロファイルの状態を一括で取得します。</summary>
        public RokuonsanModelStateType StateType_All 
        {
            get 
            {
                // Begins from the Standby value and ORs in each device's StateType, so the result
                // holds every bit set by any device. An empty list yields Standby alone.
                int state = (int)RokuonsanModelStateType.Standby;

                foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                {
                    state |= (int)item.StateType;
                }

                return (RokuonsanModelStateType)state;
            }
        }

        #endregion

        #endregion

        #region 自前メソッド

        /// <summary>現在アクティブな操作対象デバイスの一時停止が可能かどうかの状態を取得します。</summary>
        public bool GetIsSuspendable_All()
        {
            // true only if every device is suspendable; true for an empty list. Suspend and
            // hibernate completion actions depend on this.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                if (!item.IsSuspendable)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>現在アクティブな操作対象デバイスのコントロール・グラフの操作・グラフの時間表示・ビデオのリサイズ・入力端子の設定・シスオペメニューが可能かどうかの状態を取得します。</summary>
        public bool GetIsClausable_All()
        {
            // Same all-devices rule as GetIsSuspendable_All, used before the close and shutdown
            // completion actions.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                if (!item.IsClausable)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>現在アクティブな操作対象デバイスが録音時間予約中であるかどうかの状態を取得します。</summary>
        public bool GetIsRecordingTimer_All()
        {
            // Unlike the two checks above, this is an any-device test: the first device with a
            // recording timer makes it true, and an empty list gives false.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                if (item.IsRecordingTimer)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>現在アクティブな操作対象デバイスが録音中であるかどうかの状態を取得します。</summary>
        public bool GetIsRecording_All()
        {
            // Any-device test: true as soon as one device is recording.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                if (item.IsRecording)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Requires a synchronizing object, which is handed to every device and channel later
        /// added.
        /// </summary>
        public RokuonsanCapture(ISynchronizeInvoke synchronizingObject)
        {
            _externalToolSettingList = new BindingListEx<ExternalToolSetting>();

            _synchronizingObject = synchronizingObject;
            if (synchronizingObject == null) { throw new ArgumentNullException("synchronizingObject"); }

            // The two custom lists get this instance so they can reach its settings and
            // notifications. The compressor list gets a handler instead, because its changes have
            // to clear stale references on the devices.
            _profileSettingList = new RokuonsanDeviceList(this);
            _compressorSettingList = new BindingListEx<CompressorSetting>();
            _compressorSettingList.ListChanged += new ListChangedEventHandler(CompressorSettingList_ListChanged);
            _channelList = new RokuonsanChannelList(this);
        }

        //デストラクタ
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path stops the devices; the disposing=false path does
            // nothing here.
            if (disposing)
            {
                AllStop();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime no finalization is needed once the devices have been stopped.
            GC.SuppressFinalize(this);
        }

        #region メソッド

        #region public

        #region Profile

        /// <summary>現在の各ソース・各チャンネル設定から静音さんプロファイルを作成して返します。</summary>
        public RokuonsanProfile SaveProfile()
        {
            // Records each device's compressor as an index into CompressorSettingList, written
            // into the device's own CurrentProfileSetting. The index is -1 when the device has no
            // compressor or its compressor is not in the list. CurrentProfileIndex is -1 when no
            // device is current.
            RokuonsanProfile profile = new RokuonsanProfile();

            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                item.CurrentProfileSetting.CompressorIndex = this.CompressorSettingList.IndexOf(item.CurrentCompressorSetting);
                profile.ProfileList.Add(item.CurrentProfileSetting);
            }
            profile.CurrentProfileIndex = this.ProfileSettingList.IndexOf(this.CurrentDevice);
            profile.CompressorList.AddRange(this.CompressorSettingList);

            // Channels are saved through SaveSetting, and LoadProfile rebuilds them with new
            // RokuonsanChannel(setting).
            foreach (RokuonsanChannel channel in this.ChannelList)
            {
                profile.ChannelList.Add(channel.SaveSetting());
            }
            profile.ExternalToolList.AddRange(this.ExternalToolSettingList);

            return profile;
        }

        /// <summary>静音さんプロファイルを現在の各ソース・各チャンネル設定に反映します。</summary>
        public void LoadProfile(RokuonsanProfile profile)
        {
            // A null profile is ignored. Nothing is cleared first, so loading appends to whatever
            // the lists already hold.
            if (profile == null)
            {
                return;
            }

            foreach (ProfileSetting setting in profile.ProfileList)
            {
                RokuonsanDevice_Scheduler device = new RokuonsanDevice_Scheduler(setting);
                // Out-of-range indexes, including -1 written for devices without a compressor,
                // leave the device's compressor unset. For example, index 3 against two
                // compressors is skipped.
                if (setting.CompressorIndex < profile.CompressorList.Count && setting.CompressorIndex >= 0)
                {
                    device.CurrentCompressorSetting = profile.CompressorList[setting.CompressorIndex];
                }
                this.ProfileSettingList.Add(device);
            }

            // The index is applied to the whole list after the appends. If two devices already
            // existed and the profile stores index 0, the first of the existing devices is
            // selected, not the first loaded one.
            if (profile.CurrentProfileIndex < this.ProfileSettingList.Count && profile.CurrentProfileIndex >= 0)
            {
                this.CurrentDevice = this.ProfileSettingList[profile.CurrentProfileIndex];
            }

            // Compressors are added after the devices, which already hold references to these same
            // setting objects.
            this.CompressorSettingList.AddRange(profile.CompressorList);

            foreach (ChannelSetting channel in profile.ChannelList)
            {
                this.ChannelList.Add(new RokuonsanChannel(channel));
            }

            this.ExternalToolSettingList.AddRange(profile.ExternalToolList);
        }

        #endregion

        /// <summary>すべてのデバイスのグラフだけを停止します。</summary>
        /// <remarks>現在録音中のデバイスの録音は停止されません。</remarks>
        public void AllStopGraph()
        {
            // A RokuonsanException from one device is ignored so the graphs of the remaining
            // devices still stop.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                try
                {
                    item.StopGraph();
                }
                catch (RokuonsanException) { }
            }
        }

        /// <summary>すべてのデバイスを停止します。</summary>
        /// <remarks>現在録音中のデバイスも録音は停止されます。</remarks>
        public void AllStop()
        {
            // Full stop for every device, also called from Dispose; per-device failures are
            // swallowed.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                try
                {
                    item.Stop();
                }
                catch (RokuonsanException) { }
            }
        }

        /// <summary>すべてのデバイスの録音を停止します。</summary>
        /// <remarks>現在プレビュー中のデバイスのプレビューは停止されません。</remarks>
        public void AllStopRecording()
        {
            // Stops only recording on each device, ignoring per-device RokuonsanException.
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                try
                {
                    item.StopRecording();
                }
                catch (RokuonsanException) { }
            }
        }

        #region 後処理

        /// <summary>
        /// Raises exactly the names that OnListChanged in the device list and the CurrentDevice
        /// setter use for the CurrentDevice_ properties, so bindings re-read all of them.
        /// </summary>
        private void CallPropertyChangedEvent_CurrentDevice()
        {
            CallPropertyChangedEvent("CurrentDevice_CurrentCompressorSetting");
            CallPropertyChangedEvent("CurrentDevice_CurrentChannel");
            CallPropertyChangedEvent("CurrentDevice_Tuner");
            CallPropertyChangedEvent("CurrentDevice_IsPreview");
            CallPropertyChangedEvent("CurrentDevice_IsRecording");
            CallPropertyChangedEvent("CurrentDevice_IsEnabledAction");
            CallPropertyChangedEvent("CurrentDevice_IsEnabledEditRecordingTimer");
            CallPropertyChangedEvent("CurrentDevice_IsEnabledTuning");
            CallPropertyChangedEvent("CurrentDevice_IsEnabledAudioMode");
            CallPropertyChangedEvent("CurrentDevice_IsRecordingTimer");
            CallPropertyChangedEvent("CurrentDevice_GraphTime");
            CallPropertyChangedEvent("CurrentDevice_RecordingTimerSetting");
        }

        /// <summary>プロパティが変更されたときに発生します。</summary>
        private void CallPropertyChangedEvent_All()
        {
            // Raises the two aggregate properties whose values depend on every device in the list.
            CallPropertyChangedEvent("IsEnabledEdit_All");
            CallPropertyChangedEvent("StateType_All");
        }

        #endregion

        #region 自前

        /// <summary>
        /// Keeps devices from holding a compressor that is no longer in CompressorSettingList.
        /// Deletions and unspecific item changes trigger a scan that nulls every reference whose
        /// IndexOf is -1. A Reset clears all device compressors only when the list ended up empty;
        /// a Reset that leaves items is ignored.
        /// </summary>
        private void CompressorSettingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemDeleted:
                    foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                    {
                        if (item.CurrentCompressorSetting != null)
                        {
                            if (-1 == this.CompressorSettingList.IndexOf(item.CurrentCompressorSetting))
                            {
                                item.CurrentCompressorSetting = null;
                            }
                        }
                    }
                    break;
                case ListChangedType.ItemChanged:
                    if (e.PropertyDescriptor == null)
                    {
                        foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                        {
                            if (item.CurrentCompressorSetting != null)
                            {
                                if (-1 == this.CompressorSettingList.IndexOf(item.CurrentCompressorSetting))
                                {
                                    item.CurrentCompressorSetting = null;
                                }
                            }
                        }
                    }
                    break;
                case ListChangedType.Reset:
                    if (this.CompressorSettingList.Count == 0)
                    {
                        foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
                        {
                            item.CurrentCompressorSetting = null;
                        }
                    }
                    break;
            }
        }

        #region RokuonsanEvent

        /// <summary>静音さんイベントが発生するときに呼び出されます。</summary>
        private void OnRokuonsanEvent(object sender, RokuonsanEventArgs args)
        {
            // Local copy so the handler cannot become null between the check and the call.
            RokuonsanEventHandler handler = RokuonsanEvent;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        private void OnRokuonsanEvent(RokuonsanEventType type, object data)
        {
            // Events raised through these overloads carry the capture as sender, while forwarded
            // device events keep the device as sender.
            OnRokuonsanEvent(this, new RokuonsanEventArgs(type, data));
        }

        private void OnRokuonsanEvent(RokuonsanEventType type)
        {
            OnRokuonsanEvent(type, (object)null); 
        }

        #endregion

        protected void OnSchedulableCompleteActioning(object sender, CancelEventArgs e)
        {
            // Handlers can set Cancel to stop the pending completion action.
            CancelEventHandler handler = SchedulableCompleteActioning;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion

        #region public

        #region 追加系

        /// <summary>現在録音できるデバイスにプロファイルを追加します。</summary>
        public void AddNewProfile(ProfileSetting profile)
        {
            // A null profile throws ArgumentNullException, and an empty title throws
            // RokuonsanException before any renaming.
            if (profile == null) { throw new ArgumentNullException("profile"); }
            if (string.IsNullOrEmpty(profile.Title))
            {
                throw new RokuonsanException("タイトルを入力してください。");
            }

            string title = profile.Title;
            int count = 0;
            // Finds a title no existing profile has; the search restarts from the start after each
            // rename. Example with "A" and "A (1)" present: "A" matches and becomes "A (1)", the
            // restart finds "A (1)" and it becomes "A (2)", and the next pass finds no match.
            for (int i = 0; i < this.ProfileSettingList.Count; i++)
            {
                if (title == this.ProfileSettingList[i].CurrentProfileSetting.Title)
                {
                    count++;
                    title = string.Format("{0} ({1})", profile.Title, count);
                    i = -1;
                }
            }
            // The caller's ProfileSetting object is changed in place to the unique title.
            profile.Title = title;
            this.ProfileSettingList.Add(new RokuonsanDevice_Scheduler(profile));
        }

        /// <summary>オーディオキャプチャデバイスごとにプロファイルを作成して追加します。</summary>
        /// <returns>作成したプロファイルの数。</returns>
        public int CreateAudioInputDeviceProfile()
        {
            return CreateDeviceProfile(CLSID_AudioInputDeviceCategory);
        }

        /// <summary>ビデオキャプチャデバイスごとにプロファイルを作成して追加します。</summary>
        /// <returns>作成したプロファイルの数。</returns>
        public int CreateVideoCaptureDeviceProfile()
        {
            return CreateDeviceProfile(CLSID_VideoInputDeviceCategory);
        }

        /// <summary>
        /// 指定した分類のデバイスごとに、そのデバイスを使うプロファイルを作成して追加します。
        /// 表題名が重なる場合は AddNewProfile が " (n)" を付けます。
        /// </summary>
        private int CreateDeviceProfile(Guid category)
        {
            // Counts the profiles actually added. If AddNewProfile throws, the exception
            // propagates with the earlier profiles left in the list.
            int count = 0;
            DeviceMoniker[] monikers = DeviceMoniker.GetDevices(category);
            try
            {
                foreach (DeviceMoniker moniker in monikers)
                {
                    ProfileSetting profile = new ProfileSetting();
                    profile.Title = moniker.Name;
                    profile.CaptureDeviceName = moniker.Name;
                    // The device path is stored as DisplayName, while the name serves as both the
                    // title and the capture device name.
                    profile.DisplayName = moniker.DevicePath;

                    this.AddNewProfile(profile);
                    count++;
                }
            }
            finally
            {
                // Every moniker is disposed, including ones not yet reached when an exception left
                // the loop.
                foreach (DeviceMoniker moniker in monikers)
                {
                    moniker.Dispose();
                }
            }
            return count;
        }

        /// <summary>チャンネルを新規追加します。</summary>
        public void AddNewChannel(RokuonsanChannel channel)
        {
            // Same rules as AddNewProfile: null and empty titles are rejected, and duplicates get
            // " (n)" with the lowest free n.
            if (channel == null) { throw new ArgumentNullException("channel"); }
            if (string.IsNullOrEmpty(channel.Title))
            {
                throw new RokuonsanException("タイトルを入力してください。");
            }

            string title = channel.Title;
            int count = 0;
            for (int i = 0; i < this.ChannelList.Count; i++)
            {
                if (title == this.ChannelList[i].Title)
                {
                    count++;
                    title = string.Format("{0} ({1})", channel.Title, count);
                    // Resetting i to -1 restarts the scan at 0, so the new title is checked
                    // against every channel again.
                    i = -1;
                }
            }
            channel.Title = title;
            this.ChannelList.Add(channel);
        }

        #endregion

        #region 取得系

        /// <summary>指定したプロフィール名に一致するRokuonsanDeviceのインデックスを返します。</summary>
        /// <remarks>見つからない場合は -1 を返します。</remarks>
        public int GetDeviceIndex(String title)
        {
            // Returns the first match. LoadProfile adds profiles without renaming them, so
            // duplicate titles are possible, and only the first is ever found.
            int index = 0;
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                if (item.CurrentProfileSetting.Title == title)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>指定したプロフィール名に一致するRokuonsanDeviceを返します。</summary> 
        /// <remarks>見つからない場合は null を返します。</remarks>
        public RokuonsanDevice_Scheduler GetDevice(string title)
        {
            foreach (RokuonsanDevice_Scheduler item in this.ProfileSettingList)
            {
                if (item.CurrentProfileSetting.Title == title)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>指定した名前に一致するCompressorSettingのインデックスを返します。</summary>
        /// <remarks>見つからない場合は -1 を返します。</remarks>
        public int GetCompressorSettingIndex(string title)
        {
            // Position within CompressorSettingList, the same index SaveProfile stores in
            // CompressorIndex.
            int index = 0;
            foreach (CompressorSetting item in this.CompressorSettingList)
            {
                if (item.Title == title)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>指定した名前に一致するCompressorSettingを返します。</summary> 
        /// <remarks>見つからない場合は null を返します。</remarks>
        public CompressorSetting GetCompressorSetting(string title)
        {
            foreach (CompressorSetting item in this.CompressorSettingList)
            {
                if (item.Title == title)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>指定したタイトルに一致するRokuonsanChannelSettingのインデックスを返します。</summary>
        /// <remarks>見つからない場合は -1 を返します。</remarks>
        public int GetChannelSettingIndex(string title)
        {
            int index = 0;
            foreach (RokuonsanChannel item in this.ChannelList)
            {
                if (item.Title == title)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>指定した番組表モードとチャンネルに一致するRokuonsanChannelを返します。</summary>
        /// <remarks>見つからない場合は null を返します。</remarks>
        public RokuonsanChannel GetChannelSetting(TunerModeType mode, int channel)
        {
            // Same lookup as RokuonsanChannelList.GetChannelSetting: Non never matches, and the
            // first match in list order wins.
            if (mode != TunerModeType.Non)
            {
                foreach (RokuonsanChannel item in this.ChannelList)
                {
                    if (item.TunerMode == mode && item.Channel == channel)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>指定したタイトルに一致するRokuonsanChannelを返します。</summary>
        /// <remarks>見つからない場合は null を返します。</remarks>
        public RokuonsanChannel GetChannelSetting(string title)
        {
            foreach (RokuonsanChannel item in this.ChannelList)
            {
                if (item.Title == title)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>指定した番組表モードとチャンネルに一致するRokuonsanChannelを返します。</summary>
        /// <remarks>見つからない場合は null を返します。</remarks>
        public RokuonsanChannel GetChannelSetting(ProfileSetting setting)
        {
            // Looks a channel up only if the setting exists, has a nonzero AvailableTunerMode and
            // a tuner mode other than Non; otherwise it returns null without searching.
            if (setting != null && setting.AvailableTunerMode != 0 && setting.TunerMode != TunerModeType.Non)
            {
                return GetChannelSetting(setting.TunerMode, setting.TunerChannel);
            }
            return null;
        }

        /// <summary>指定した外部ツール名に一致するExternalToolSettingを返します。</summary>
        /// <remarks>見つからない場合は null を返します。</remarks>
        public ExternalToolSetting GetExternalToolSetting(string title)
        {
            foreach (ExternalToolSetting item in this.ExternalToolSettingList)
            {
                if (item.Title == title)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion

        #endregion

        #region 予約

        /// <summary>
        /// Runs when a device reports RecordingTimerStop. The check and the add happen under the
        /// worker's sync lock, so while one completion item with this key is still queued, another
        /// timer stop on that device adds nothing.
        /// </summary>
        private void AddScheduleCompleteAction(RokuonsanDevice_Scheduler dev)
        {
            if (dev == null) { throw new ArgumentNullException("dev"); }

            lock (dev.WorkerThread.SyncObject)
            {
                if (!dev.WorkerThread.ContainsWork(_addScheduleCompleteActionID))
                {
                    dev.WorkerThread.AddWork(new ParameterizedThreadStart(ScheduleCompleteActioningThread), null, _addScheduleCompleteActionID, 99, false);
                }
            }
        }

        /// <summary>
        /// 予約録音の完了後に ScheduleAction を実行します。
        /// ワーカースレッドから SynchronizingObject のスレッドで同期実行され、
        /// SchedulableCompleteActioning でキャンセルされた場合は何もしません。
        /// </summary>
        private void ScheduleCompleteActioningThread(object data)
        {
            ScheduleCompleteAction action = this.ScheduleAction;
            // The action is read once. Non returns before SchedulableCompleteActioning is raised,
            // so handlers see only events that would act.
            if (action == ScheduleCompleteAction.Non)
            {
                return;
            }

            CancelEventArgs e = new CancelEventArgs();
            OnSchedulableCompleteActioning(this, e);
            // Any handler setting Cancel skips the action entirely for this timer stop.
            if (e.Cancel)
            {
                return;
            }

            switch (action)
            {
                // Close and Shutdown run only if every device reports IsClausable; otherwise
                // nothing happens and nothing is retried.
                case ScheduleCompleteAction.Close:
                    // Close and shutdown run only when no device records or waits on a timer.
                    if (this.GetIsClausable_All())
                    {
                        Application.Exit();
                    }
                    break;

                case ScheduleCompleteAction.Shutdown:
                    if (this.GetIsClausable_All())
                    {
                        ShutdownWindows();
                    }
                    break;

                // Suspend and Hibernate use the suspendable check. The two false arguments mean
                // not forced and wake events not disabled.
                case ScheduleCompleteAction.Suspend:
                    // Suspend and hibernate run only when every device may be suspended.
                    if (this.GetIsSuspendable_All())
                    {
                        Application.SetSuspendState(PowerState.Suspend, false, false);
                    }
                    break;

                case ScheduleCompleteAction.Hibernate:
                    if (this.GetIsSuspendable_All())
                    {
                        Application.SetSuspendState(PowerState.Hibernate, false, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// シャットダウンの特権を有効にして、Windowsをシャットダウンします。
        /// </summary>
        private static unsafe void ShutdownWindows()
        {
            // Standard Windows flag values: the token access rights needed to adjust and query
            // privileges, the enabled attribute for a privilege, and the shutdown and power-off
            // exit flags.
            const uint TOKEN_ADJUST_PRIVILEGES = 0x20;
            const uint TOKEN_QUERY = 0x8;
            const uint SE_PRIVILEGE_ENABLED = 0x2;
            const uint EWX_SHUTDOWN = 0x1;
            const uint EWX_POWEROFF = 0x8;

            void* token = null;
            // Opens this process's token. A nonzero result is treated as success; on failure the
            // privilege step is skipped.
            if (Module1.OpenProcessToken(Module1.GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, &token) != 0)
            {
                // 特権1つの TOKEN_PRIVILEGES: PrivilegeCount(4), LUID(8), Attributes(4)
                byte* privileges = stackalloc byte[16];
                // Pins the privilege name so it can be passed as a wide-character pointer to the
                // lookup.
                fixed (char* name = "SeShutdownPrivilege")
                {
                    // The LUID is written straight into the buffer at offset 4. Only when the
                    // lookup succeeds are the count set to 1 and the attribute set to enabled.
                    if (Module1.LookupPrivilegeValueW(null, name, (_LUID*)(privileges + 4)) != 0)
                    {
                        *(uint*)privileges = 1;
                        *(uint*)(privileges + 12) = SE_PRIVILEGE_ENABLED;
                        // Applies the single enabled privilege. The result is not checked, and the
                        // call goes on to ExitWindowsEx in any case.
                        Module1.AdjustTokenPrivileges(token, 0, (_TOKEN_PRIVILEGES*)privileges, 0, null, null);
                    }
                }
                // The token handle is closed before shutdown is requested.
                Module1.CloseHandle(token);
            }
            // Requests shutdown with power-off, even when the token could not be opened or the
            // privilege was not granted.
            Module1.ExitWindowsEx(EWX_SHUTDOWN | EWX_POWEROFF, 0);
        }

        #endregion

        #endregion

        #endregion
    }
}
