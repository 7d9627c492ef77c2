/*
 * Records and previews audio from a capture device, switching between a preview graph and a
 * recorder graph through a small state machine. `CaptureState_NonRecording` and
 * `CaptureState_Recording` each install themselves as the device state when constructed, so
 * creating a state object is how the device changes mode. Every graph change goes through
 * `SetCurrentGraph`, which disposes the old graph before it configures and starts the new one and
 * attaches its tuner. Starting a recording builds a unique output path, creates and tunes a
 * `Recorder`, and on failure falls back to a non-recording state that tries to restore the earlier
 * preview. Stopping a recording queues any playlist or external tool jobs on a worker queue shared
 * by all devices.
 */
using System;

using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using System.Security.Permissions;

using System.Collections.Generic;
using DorteRa.Core;
using DorteRa.Core.Radio;
namespace RokuonsanCore
{
    public partial class RokuonsanDevice : RokuonsanDeviceSetting, IPreviewTarget
    {
        /// <summary>
        /// A single queue shared by every device instance, so post-recording jobs from all devices
        /// run through the same worker.
        /// </summary>
        static WorkerThreadQueue _workerThreadQueue = new WorkerThreadQueue();
        /// <summary>
        /// The current mode object; it is replaced only by constructing a new `CaptureState`, whose
        /// base constructor assigns it here.
        /// </summary>
        CaptureState _state;
        RokuonsanTuner _tuner;

        /// <summary>
        /// Either a `Preview` or a `Recorder` while the device is active, otherwise null; only
        /// `SetCurrentGraph` assigns it.
        /// </summary>
        CaptureGraphBase _currentCaptureGraph;
        /// <summary>
        /// Kept here and pushed to each new graph in `SetCurrentGraph`, so a graph created later
        /// picks up the current value.
        /// </summary>
        ISynchronizeInvoke _synchronizingObject;
        /// <summary>
        /// Source for channel lookups in `GetChannelSetting`; its Update event is forwarded as a
        /// `CurrentChannel` change.
        /// </summary>
        IChannelNameSpace _channelNameSpace;

        /// <summary>
        /// Profile passed to the constructor; tuner and audio-mode changes are written back into
        /// this object.
        /// </summary>
        ProfileSetting _currentProfileSetting;
        /// <summary>
        /// Compressor used for the next recording; a recording cannot start while this is null.
        /// </summary>
        CompressorSetting _currentCompressorSetting;

        public RokuonsanDevice This
        {
            get
            {
                return this;
            }
        }

        CaptureGraphBase CurrentCaptureGraph
        {
            get
            {
                return this._currentCaptureGraph;
            }
        }
        CaptureState State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        public WorkerThreadQueue WorkerThread
        {
            get
            {
                // Because the queue is shared, each access overwrites its synchronizing object
                // with this device's, so the device that read it last decides where queued work is
                // marshalled.
                _workerThreadQueue.SynchronizingObject = this.SynchronizingObject;
                return _workerThreadQueue;
            }
        }
        public RokuonsanTuner Tuner
        {
            get
            {
                return this._tuner;
            }
        }
        public ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                return this._synchronizingObject;
            }
            set
            {
                // Only a different reference is stored; when a graph is running it also gets the
                // new object right away.
                if (!Object.ReferenceEquals(value, this.SynchronizingObject))
                {
                    this._synchronizingObject = value;
                    if (this.CurrentCaptureGraph != null)
                    {
                        this.CurrentCaptureGraph.SynchronizingObject = value;
                    }
                }
            }
        }
        public IChannelNameSpace ChannelNameSpace
        {
            get
            {
                return _channelNameSpace;
            }
            set
            {
                // Moves the Update subscription from the old namespace to the new one, then raises
                // a `CurrentChannel` change because channel lookup depends on the namespace.
                if (!Object.ReferenceEquals(value, this.ChannelNameSpace))
                {
                    if (this._channelNameSpace != null) this._channelNameSpace.Update -= new EventHandler(ChannelNameSpace_Update);

                    this._channelNameSpace = value;

                    if (this._channelNameSpace != null) this._channelNameSpace.Update += new EventHandler(ChannelNameSpace_Update);

                    this.ChannelNameSpace_Update(this, new EventArgs());
                }
            }
        }

        public override int Volume
        {
            set
            {
                // The running graph is updated first; if it throws a GraphException, the stored
                // volume keeps its old value.
                if (value != Volume)
                {
                    if (this.CurrentCaptureGraph != null)
                    {
                        try
                        {
                            this.CurrentCaptureGraph.Volume = value;
                        }
                        catch (GraphBase.GraphException exception)
                        {
                            throw new RokuonsanException("音量を変更出来ませんでした。", exception);
                        }
                    }
                    base.Volume = value;
                }
            }
        }
        public override string OutputDevice
        {
            set
            {
                if (OutputDevice != value)
                {
                    base.OutputDevice = value;
                    // `PreviewCore` reads the output device only when it builds a `Preview`, so a
                    // preview is rebuilt to switch device; while recording, the recorder keeps its
                    // own output.
                    if (IsPreview && !IsRecording)
                    {
                        this.SetPreview(false);
                        this.SetPreview(true);
                    }
                }
            }
        }
        public bool IsPreview
        {
            get
            {
                return this.State.IsPreview;
            }
        }
        public bool IsRecording
        {
            get
            {
                return this.State.IsRecording;
            }
        }

        /// <summary>
        /// The graph reports no available TV audio mode when the device has no audio mode control.
        /// </summary>
        public bool IsAudioMode
        {
            // Reports false both when there is no graph and when the graph raises a
            // GraphException, so this getter never throws for graph errors.
            get
            {
                if (this.CurrentCaptureGraph == null)
                {
                    return false;
                }
                try
                {
                    return (this.CurrentCaptureGraph.GetAvailableTVAudioModes() != AudioMode.NON);
                }
                catch (GraphBase.GraphException)
                {
                    return false;
                }
            }
        }

        public bool IsEnabledAudioMode
        {
            get
            {
                // Audio mode cannot be changed during a recording, even when the graph supports
                // it.
                return (this.IsAudioMode && !this.IsRecording);
            }
        }
        public bool IsEnabledTuning
        {
            get
            {
                // Tuning is locked while recording, so the recorder's channel stays fixed.
                return (this.Tuner.IsTuner && !this.IsRecording);
            }
        }

        public string RecordingFile
        {
            get
            {
                // A file path exists only while the current graph is a `Recorder`; a preview graph
                // or no graph yields null.
                Recorder recorder = this.CurrentCaptureGraph as Recorder;
                return ((recorder != null) ? recorder.Path : null);
            }
        }

        public ProfileSetting CurrentProfileSetting
        {
            get
            {
                return this._currentProfileSetting;
            }
        }
        public CompressorSetting CurrentCompressorSetting
        {
            get
            {
                return this._currentCompressorSetting;
            }
            set
            {
                // Change notification is raised only when a different reference is assigned.
                if (!Object.ReferenceEquals(this._currentCompressorSetting, value))
                {
                    this._currentCompressorSetting = value;
                    this.CallPropertyChangedEvent("CurrentCompressorSetting");
                }
            }
        }
        public RokuonsanChannel CurrentChannel
        {
            get
            {
                // Null unless a channel namespace is set and the profile has nonzero available and
                // current tuner modes.
                return this.GetChannelSetting(this.CurrentProfileSetting);
            }
            set
            {
                // A null channel is ignored; the live tuner is retuned before the profile check
                // below, so a throw there leaves the tuner already changed.
                if (value != null && !object.ReferenceEquals(this.CurrentChannel, value))
                {
                    if (this.Tuner.IsTuner) //チューナがオン
                    {
                        this.Tuner.TunerMode = value.TunerMode;
                        this.Tuner.Channel = value.Channel;
                    }
                    if (this.CurrentProfileSetting != null)
                    {
                        // Every bit of the requested mode must be among the profile's available
                        // bits; for example, available 0b0011 accepts mode 0b0010 but rejects
                        // 0b0100 because the AND gives 0.
                        if ((this.CurrentProfileSetting.AvailableTunerMode & value.TunerMode) != value.TunerMode)
                        {
                            throw new RokuonsanException("指定されたモードはは現在のチューナで対応しないモードです。");
                        }
                        this.CurrentProfileSetting.TunerMode = value.TunerMode;
                        this.CurrentProfileSetting.TunerChannel = value.Channel;
                    }
                    this.CallPropertyChangedEvent("CurrentChannel");
                }
            }
        }

        /// <summary>
        /// Boxed as `ValueType` so that null can mean no graph is running.
        /// </summary>
        public ValueType GraphTime
        {
            get
            {
                if (this.CurrentCaptureGraph != null)
                {
                    try
                    {
                        return this.CurrentCaptureGraph.GetGraphTime();
                    }
                    catch (GraphBase.GraphException exception)
                    {
                        throw new RokuonsanException("Graph時間を取得出来ませんでした。", exception);
                    }
                }
                else
                {
                    // No graph means no clock; callers get null instead of an exception.
                    return null;
                }
            }
        }

        public event RokuonsanEventHandler RokuonsanEvent;


        /// <summary>
        /// Requires a non-null profile; the device starts in the non-recording state with no graph.
        /// </summary>
        public RokuonsanDevice(ProfileSetting profileSetting)
        {
            this._currentProfileSetting = profileSetting;
            if (profileSetting == null) throw new ArgumentNullException("setting");

            // The object is not stored because its base constructor already registers it as the
            // device state; it also raises the graph-related change notifications.
            new RokuonsanDevice.CaptureState_NonRecording(this);

            this._tuner = new RokuonsanTuner();
            // Tuner channel changes are copied into the profile by `Tuner_PropertyChanged`.
            this._tuner.PropertyChanged += new PropertyChangedEventHandler(Tuner_PropertyChanged);
        }
        
        public bool GetStereo()
        {
            try
            {
                // This RokuonsanException is raised inside the try but is not a GraphException, so
                // it passes through unwrapped.
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                return this.CurrentCaptureGraph.GetStereo();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの取得に失敗しました。", exception);
            }
        }
        public void SetStereo(bool value)
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                this.CurrentCaptureGraph.SetStereo(value);
                // The mode actually in effect is read back from the graph and stored in the
                // profile, not the requested value.
                this.CurrentProfileSetting.AudioModeSetting = this.GetTVAudioMode();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの変更に失敗しました。", exception);
            }
        }

        public int GetLanguage()
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                return this.CurrentCaptureGraph.GetLanguage();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの変更に失敗しました。", exception);
            }
        }
        public void SetLanguage(int value)
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                this.CurrentCaptureGraph.SetLanguage(value);
                // Stores the resulting TV audio mode in the profile so the language choice
                // persists with it.
                this.CurrentProfileSetting.AudioModeSetting = this.GetTVAudioMode();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの取得に失敗しました。", exception);
            }
        }

        public AudioMode GetTVAudioMode()
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                return this.CurrentCaptureGraph.GetTVAudioMode();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの取得に失敗しました。", exception);
            }
        }
        public void SetTVAudioMode(AudioMode value)
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphドがありません。");
                }
                CurrentCaptureGraph.SetTVAudioMode(value);
                // Reads back the applied mode so the profile holds what the hardware accepted.
                this.CurrentProfileSetting.AudioModeSetting = this.GetTVAudioMode();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの変更に失敗しました。", exception);
            }
        }
        public AudioMode GetAvailableTVAudioModes()
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                return this.CurrentCaptureGraph.GetAvailableTVAudioModes();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの取得に失敗しました。", exception);
            }
        }
        public AudioMode GetHardwareSupportedTVAudioModes()
        {
            try
            {
                if (this.CurrentCaptureGraph == null)
                {
                    throw new RokuonsanException("Graphがありません。");
                }
                return this.CurrentCaptureGraph.GetHardwareSupportedTVAudioModes();
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("オーディオモードの取得に失敗しました。", exception);
            }
        }

        /// <summary>
        /// Returns null when no graph is running, and wraps graph failures in RokuonsanException.
        /// </summary>
        public CaptureGraphBase.Peak[] GetCurrentPeak()
        {
            if (this.CurrentCaptureGraph != null)
            {
                try
                {
                    return this.CurrentCaptureGraph.GetCurrentPeak();
                }
                catch (GraphBase.GraphException exception)
                {
                    throw new RokuonsanException("現在のPeakLevelを取得出来ませんでした。", exception);
                }
            }
            return null;
        }

        #region IPreviewTarget メンバ
        public void SetPreview(bool preview)
        {
            try
            {
                // Behaviour depends on the mode: without a recording this builds or tears down a
                // `Preview` graph, and during a recording it only toggles the recorder's mute.
                this.State.SetPreview(preview);
            }
            finally
            {

            }
        }
        #endregion

        public void StartRecording(string name, CompressorSetting compressor, RokuonsanChannel channel, AudioTag tag, string directoryName, ExternalToolSetting externalTool, RadioProgram radioProgram)
        {
            // The current state decides: the non-recording state starts a recording, and the
            // recording state throws.
            this.State.StartRecording(name, compressor, channel, tag, directoryName, externalTool, radioProgram);
        }

        public void StartRecording(string name, AudioTag tag)
        {
            // Nulls mean: use the current compressor and channel, the default save directory, no
            // external tool, and the channel's current program.
            this.StartRecording(name, (CompressorSetting)null, (RokuonsanChannel)null, tag, (string)null , (ExternalToolSetting)null, (RadioProgram)null);
        }

        public void StartRecording(string name)
        {
            this.StartRecording(name, new AudioTag());
        }

        public virtual void StopRecording()
        {
            // Throws when no recording is in progress.
            this.State.StopRecording();
        }

        public virtual void Stop()
        {
            // Stop always leaves the device with no preview afterwards, whether or not it was
            // recording.
            this.State.Stop();
        }

        /// <summary>
        /// Passing null only tears down the current graph. If Start or setup throws, the new graph
        /// is neither stored nor disposed here, so the caller must dispose it.
        /// </summary>
        void SetCurrentGraph(CaptureGraphBase graph)
        {
            if (_currentCaptureGraph != null)
            {
                // An empty using block disposes the old graph immediately, before the reference is
                // cleared.
                using (_currentCaptureGraph) ;
                this._currentCaptureGraph = null;
            }
            // The tuner wrapper is detached first so it never points at a disposed graph's tuner.
            _tuner.SetTuner(null);

            CaptureGraphBase capGraph = graph;
            ITuner tuner = null;
            if (capGraph != null)
            {
                try
                {
                    capGraph.SynchronizingObject = this.SynchronizingObject;
                    capGraph.Volume = this.Volume;
                    capGraph.MediaEvent += new MediaEventHandler(this.CurrentGraph_MediaEvent);

                    if (capGraph.Tuner != null)
                    {
                        tuner = capGraph.Tuner;
                    }

                    // The graph becomes current and its tuner is attached only after Start
                    // succeeds, so a failed start leaves the device with no graph.
                    capGraph.Start();

                    this._currentCaptureGraph = capGraph;

                    _tuner.SetTuner(tuner);
                }
                catch (GraphBase.GraphException exception)
                {
                    throw new RokuonsanException("Graphの初期化に失敗しました。", exception);
                }
            }
        }
        
        void CallPropertyChangedEvent_Graph()
        {
            // Raises change notifications for every property derived from the current graph or
            // state; it is called after each graph swap.
            base.CallPropertyChangedEvent("IsPreview");
            base.CallPropertyChangedEvent("IsRecording");
            base.CallPropertyChangedEvent("IsAudioMode");
            base.CallPropertyChangedEvent("IsEnabledAudioMode");
            base.CallPropertyChangedEvent("RecordingFile");
        }

        protected RokuonsanChannel GetChannelSetting(ProfileSetting setting)
        {
            // A profile with zero available tuner modes or zero current mode has no tuner, so no
            // channel is looked up.
            if ((this.ChannelNameSpace != null) && (setting != null) && (setting.AvailableTunerMode != 0) && (setting.TunerMode != 0))
            {
                return this.ChannelNameSpace.GetChannelSetting(setting.TunerMode, setting.TunerChannel);
            }
            return null;
        }

        void CurrentGraph_MediaEvent(MediaEventArgs e)
        {
            switch (e.Code)
            {
                case MediaEventCode.GraphError:
                    // Only GraphError is handled; it stops the device only when `GraphErrorStop`
                    // is set and a recording is running, then reports the error code in Param1.
                    if (this.GraphErrorStop && this.IsRecording)
                    {
                        this.Stop();
                    }
                    this.OnRokuonsanEvent(RokuonsanEventType.GraphError, e.Param1);
                    break;

                default:
                    break;
            }
        }
        void Tuner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name means all properties changed, so both branches run.
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "Channel"))
            {
                // Changes made on a live tuner are written to the profile and saved through the
                // graph.
                if ((this.CurrentProfileSetting != null) && this.Tuner.IsTuner)
                {
                    this.CurrentProfileSetting.TunerMode = this.Tuner.TunerMode;
                    this.CurrentProfileSetting.TunerChannel = this.Tuner.Channel;
                    if (this.CurrentCaptureGraph != null) this.CurrentCaptureGraph.SaveTVTuner(this.CurrentProfileSetting);
                }
                this.CallPropertyChangedEvent("CurrentChannel");
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "IsTuner"))
            {
                this.CallPropertyChangedEvent("IsEnabledTuning");
            }
        }
        void ChannelNameSpace_Update(object sender, EventArgs e)
        {
            this.CallPropertyChangedEvent("CurrentChannel");
        }

        protected void OnRokuonsanEvent(RokuonsanEventArgs args)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave it null.
            RokuonsanEventHandler handler1 = this.RokuonsanEvent;
            if (handler1 != null)
            {
                handler1(this, args);
            }
        }

        protected void OnRokuonsanEvent(RokuonsanEventType type, object data)
        {
            this.OnRokuonsanEvent(new RokuonsanEventArgs(type, data));
        }
        protected void OnRokuonsanEvent(RokuonsanEventType type)
        {
            this.OnRokuonsanEvent(type, null);
        }

        /// <summary>
        /// サウンドレンダラのプロパティページを表示します。
        /// </summary>
        public void ShowSoundRender(System.Windows.Forms.IWin32Window owner)
        {
            // The missing-graph check sits outside the try, so this exception is thrown unwrapped.
            if (this.CurrentCaptureGraph == null)
            {
                throw new RokuonsanException("Graphがありません。");
            }
            try
            {
                this.CurrentCaptureGraph.ShowSoundRender(owner);
            }
            catch (GraphBase.GraphException exception)
            {
                throw new RokuonsanException("サウンドレンダラのプロパティを表示出来ませんでした。", exception);
            }
        }

        public void SaveGraph(string path)
        {
            // Silently does nothing when no graph exists.
            if (this.CurrentCaptureGraph != null) this.CurrentCaptureGraph.SaveGraph(path);
        }

        public override string ToString()
        {
            // Throws if the profile is null; the constructor assigns the profile before checking
            // it.
            return this.CurrentProfileSetting.Title;
        }
        public virtual void StopPreview()
        {
            this.SetPreview(false);
        }

        //CaptureState
        #region CaptureState
        abstract class CaptureState
        {
            /// <summary>
            /// The device this state controls; the base constructor installs the state on it.
            /// </summary>
            RokuonsanDevice _device;

            public RokuonsanDevice Device
            {
                get
                {
                    return this._device;
                }
            }

            public abstract bool IsRecording
            {
                get;
            }
            public abstract bool IsPreview
            {
                get;
            }

            public abstract void SetPreview(bool preview);
            public abstract void StartRecording(string name, CompressorSetting compressor, RokuonsanChannel RokuonsanChannel, AudioTag tag, string directory, ExternalToolSetting externalTool, RadioProgram radioProgram);
            public abstract void StopRecording();
            public abstract void Stop();

            /// <summary>
            /// Assigning `Device.State` here means any constructed state takes effect immediately,
            /// even if a derived constructor later throws.
            /// </summary>
            public CaptureState(RokuonsanDevice device)
            {
                this._device = device;
                if (device == null) throw new ArgumentNullException("device");

                this._device.State = this;
            }
        }
        class CaptureState_NonRecording : CaptureState
        {
            public CaptureState_NonRecording(RokuonsanDevice capture) : base(capture)
            {
                this.Device.CallPropertyChangedEvent_Graph();
            }

            public override bool IsRecording
            {
                get
                {
                    return false;
                }
            }
            public override bool IsPreview
            {
                get
                {
                    // Outside a recording, having any graph at all counts as previewing.
                    return (this.Device.CurrentCaptureGraph != null);
                }
            }

            public override void SetPreview(bool preview)
            {
                // Acts only on a real change, so a repeated call does not rebuild the graph.
                if (this.IsPreview != preview)
                {
                    this.PreviewCore(preview);
                }
            }
            public override void StartRecording(string name, CompressorSetting compressor, RokuonsanChannel channel, AudioTag tag, string directory, ExternalToolSetting externalTool, RadioProgram radioProgram)
            {
                // The preview flag is captured before `Stop` tears the preview down, so the
                // recorder can keep monitoring on if it was on.
                bool isPreview = this.IsPreview;

                this.Stop();

                if (compressor != null) this.Device.CurrentCompressorSetting = compressor;
                // Applying the channel retunes the live tuner and updates the profile before the
                // recorder is built.
                if (channel != null) this.Device.CurrentChannel = channel;
                
                if (radioProgram == null && this.Device.CurrentChannel != null)
                {
                    radioProgram = this.Device.CurrentChannel.CurrentRadioProgram;
                }

                // The state registers itself in its base constructor; the original `channel`
                // argument, possibly null, is passed so the recorder retunes only for an explicit
                // channel.
                new CaptureState_Recording(this.Device, name, channel, tag, directory, isPreview, externalTool, radioProgram);
            }

            public override void StopRecording()
            {
                throw new RokuonsanException("録音していません。");
            }

            /// <summary>
            /// Stopping outside a recording just removes any preview graph.
            /// </summary>
            public override void Stop()
            {
                this.SetPreview(false);
            }

            void PreviewCore(bool preview)
            {
                Preview preview2 = null;
                // The current graph is always torn down first, so turning preview on rebuilds a
                // fresh graph.
                this.Device.SetCurrentGraph(null);
                preview2 = null;
                try
                {
                    try
                    {
                        if (preview)
                        {
                            preview2 = new Preview(this.Device.CurrentProfileSetting, this.Device.OutputDevice);
                            this.Device.SetCurrentGraph(preview2);
                        }
                    }
                    catch (RokuonsanException)
                    {
                        // A preview that failed during setup is not stored by `SetCurrentGraph`,
                        // so it is disposed here before the exception is rethrown.
                        if (preview2 != null)
                        {
                            using (preview2) ;

                            preview2 = null;
                        }
                        throw;
                    }
                }
                finally
                {
                    // Notifications are raised whether preview succeeded or failed, so bound views
                    // update either way.
                    this.Device.CallPropertyChangedEvent_Graph();
                }
            }
        }

        partial class CaptureState_Recording : CaptureState
        {
            //録音終了時のアクション
            ExternalToolSetting _externalTool;

            /// <summary>
            /// Full output path including the extension, built once in the constructor and reused
            /// by the stop event and the post-recording jobs.
            /// </summary>
            string _path;

            /// <summary>
            /// Tag whose fields are expanded in place by `CreateRecordingFilePath` and later
            /// reported in events.
            /// </summary>
            AudioTag _tag;
            RadioProgram _program;

            /// <summary>
            /// Profile title captured at start, passed to the external tool after the recording
            /// ends.
            /// </summary>
            string _profileName;

            /// <summary>
            /// Channel actually recorded, resolved in the constructor.
            /// </summary>
            RokuonsanChannel _channel;

            /// <summary>
            /// While this runs, the device already reports a recording because the base constructor
            /// installed this state; every failure path below replaces it with a non-recording
            /// state.
            /// </summary>
            public CaptureState_Recording(RokuonsanDevice capture, string name, RokuonsanChannel channel, AudioTag tag, string directory, bool preview, ExternalToolSetting externalTool, RadioProgram radioProgram)
                : base(capture)
            {
                this._externalTool = externalTool;

                this._tag = tag;
                this._program = radioProgram;

                Recorder recorder = null;

                CaptureState_NonRecording state;


                try
                {
                    if (this.Device.CurrentCompressorSetting == null)
                    {
                        throw new RokuonsanException("コンプレッサが設定されていません。");
                    }

                    this._profileName = this.Device.CurrentProfileSetting.Title;
                    this._channel = channel;
                    // Channel fallback order: the explicit argument, then the current namespace
                    // channel, then a channel built from the profile's tuner mode and channel when
                    // the profile has a tuner.
                    if (this._channel == null)
                    {
                        this._channel = this.Device.CurrentChannel;
                        if ((this._channel == null) && (this.Device.CurrentProfileSetting.AvailableTunerMode != 0))
                        {
                            this._channel = new RokuonsanChannel(this.Device.CurrentProfileSetting.TunerMode, this.Device.CurrentProfileSetting.TunerChannel);
                        }
                    }
                    this._path = this.CreateRecordingFilePath(name, directory, this._channel);
                    recorder = new Recorder(this._path, this.Device.CurrentProfileSetting, this.Device.CurrentCompressorSetting, tag, this.Device.OutputRecordingDevice);
                    // Monitoring is muted unless preview was on before the recording started.
                    recorder.Mute = !preview;
                    if (channel != null)
                    {
                        if (recorder.Tuner == null)
                        {
                            throw new RokuonsanException("チューナが生成されていません。");
                        }
                        // Retuning is skipped when the profile already holds this mode and
                        // channel.
                        if ((this.Device.CurrentProfileSetting.TunerMode != channel.TunerMode) || (this.Device.CurrentProfileSetting.TunerChannel != channel.Channel))
                        {
                            try
                            {
                                // Every bit of the channel's mode must be supported by the
                                // recorder's tuner.
                                if ((channel.TunerMode & recorder.Tuner.AvailableTunerMode) != channel.TunerMode)
                                {
                                    throw new RokuonsanException("対応していないチューナモードです。");
                                }
                                recorder.Tuner.TunerMode = channel.TunerMode;

                                // The accepted range is inclusive: with MinChannel 1 and
                                // MaxChannel 12, channel 12 passes and 13 is rejected; the mode
                                // has already been set at this point.
                                if (channel.Channel > recorder.Tuner.MaxChannel || channel.Channel < recorder.Tuner.MinChannel)
                                {
                                    throw new RokuonsanException("チャンネルが範囲外です。");
                                }
                                recorder.Tuner.Channel = channel.Channel;
                            }
                            catch (ITuner.TunerException exception)
                            {
                                throw new RokuonsanException("チャンネルが設定出来ませんでした。", exception);
                            }
                            this.Device.CurrentProfileSetting.TunerMode = channel.TunerMode;
                            this.Device.CurrentProfileSetting.TunerChannel = channel.Channel;
                        }
                    }
                    // This disposes any remaining graph and starts the recorder; on failure the
                    // catch below disposes the recorder.
                    this.Device.SetCurrentGraph(recorder);

                    this.Device.OnRokuonsanEvent(RokuonsanEventType.RecordingStart,
                        new RokuonsanRecordingEventArgs(recorder.Path, tag));

                    this.Device.CallPropertyChangedEvent_Graph();

                }
                catch (RokuonsanException)
                {
                    if (recorder != null)
                    {
                        using (recorder) ;

                        recorder = null; 
                    }

                    // The new state installs itself, replacing this half-built recording state; it
                    // then tries to restore the earlier preview and falls back to no preview.
                    state = new CaptureState_NonRecording(this.Device);
                    try
                    {
                        state.SetPreview(preview);
                    }
                    catch (RokuonsanException)
                    {
                        state.SetPreview(false);
                    }
                    throw;
                }
                catch (GraphBase.GraphException exception2)
                {
                    if (recorder != null)
                    {
                        using (recorder) ;
                        recorder = null;
                    }

                    state = new CaptureState_NonRecording(this.Device);
                    try
                    {
                        state.SetPreview(preview);
                    }
                    catch (RokuonsanException)
                    {
                        state.SetPreview(false);
                    }
                    // Graph failures are handled with the same rollback, then wrapped.
                    throw new RokuonsanException("録音を開始出来ませんでした。", exception2);
                }
                

            }

            public override bool IsRecording
            {
                get
                {
                    return true;
                }
            }
            public override bool IsPreview
            {
                get
                {
                    // During a recording, previewing means the recorder's output is not muted.
                    return (this.Device.CurrentCaptureGraph != null && !this.Device.CurrentCaptureGraph.Mute);
                }
            }

            public override void SetPreview(bool preview)
            {
                if (this.IsPreview != preview)
                {
                    if (this.Device.CurrentCaptureGraph == null)
                    {
                        throw new RokuonsanException("Graphが存在しません。");
                    }
                    try
                    {
                        // Only the mute flag changes; the recorder keeps running either way.
                        this.Device.CurrentCaptureGraph.Mute = !preview;
                    }
                    catch (GraphBase.GraphException exception)
                    {
                        throw new RokuonsanException("プレビュー出来ませんでした。", exception);
                    }
                    finally
                    {
                        // Raised even when muting fails, so listeners re-read the actual state.
                        this.Device.CallPropertyChangedEvent("IsPreview");
                    }
                }
            }
            public override void StartRecording(string name, CompressorSetting compressor, RokuonsanChannel channel, AudioTag tag, string directory, ExternalToolSetting externalTool, RadioProgram radioProgram)
            {
                // A second recording cannot start until this one stops.
                throw new RokuonsanException("録音中です。");
            }

            public override void StopRecording()
            {
                CaptureState_NonRecording state = null;
                // The preview flag is captured before the graph is released so monitoring can
                // resume as a plain preview afterwards.
                bool isPreview = this.IsPreview;

                try
                {
                    if (this.Device.CurrentCaptureGraph != null)
                    {
                        this.Device.CurrentCaptureGraph.Stop();
                        // Post-recording jobs are queued only after the graph stopped without
                        // error.
                        this.RecordingCompleteAction();
                    }
                    
                }
                catch (GraphBase.GraphException exception)
                {
                    throw new RokuonsanException("録音停止中にエラーが発生しました。", exception);
                }
                finally
                {
                    // Cleanup runs even after an error: the graph is released, the device returns
                    // to non-recording, RecordingStop fires, and preview is restored.
                    this.Device.SetCurrentGraph(null);
                    state = new CaptureState_NonRecording(this.Device);
                    this.Device.OnRokuonsanEvent(RokuonsanEventType.RecordingStop,
                        new RokuonsanRecordingEventArgs(this._path, this._tag));
                    state.SetPreview(isPreview);
                }
            }

            public override void Stop()
            {
                // Muting first makes the captured preview flag false, so no preview is rebuilt
                // after stopping.
                this.SetPreview(false);
                this.StopRecording();
            }

            string CreateRecordingFilePath(string name, string directory, RokuonsanChannel channel)
            {
                string path = null;
                //保存フォルダ決定 

                String saveDir = null;
                saveDir = this.Device.SaveDirectory;
                // Invalid file-name characters in the subdirectory name become '_', so it stays a
                // single folder under the save directory; if creating it fails, the save directory
                // itself is used.
                if (!string.IsNullOrEmpty(directory))
                {
                    char[] chars = Path.GetInvalidFileNameChars();
                    for (int i = 0; i < chars.Length; ++i)
                    {
                        char c = chars[i];
                        directory = directory.Replace(c, '_');
                    }

                    saveDir = Path.Combine(saveDir, directory);
                    try
                    {
                        if (!Directory.Exists(saveDir))
                        {
                            Directory.CreateDirectory(saveDir);
                        }
                    }
                    catch (IOException)
                    {
                        saveDir = this.Device.SaveDirectory;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        saveDir = this.Device.SaveDirectory;
                    }
                }

                FileNameReplaceMacro fileReplacer;
                TitleReplaceMacro titleReplacer = null;
                ArtistReplaceMacro artistReplacer = null;

                DateTime now = System.DateTime.Now;

                //登録用タグ作成
                if (_tag != null)
                {
                    // The tag's artist, comments and title are macro-expanded in place, so events
                    // and post-recording jobs see the expanded values.
                    artistReplacer = new ArtistReplaceMacro(now, Device.CurrentProfileSetting.Title, channel, _program);
                    if (!string.IsNullOrEmpty(_tag.Artist))
                    {
                        _tag.Artist = artistReplacer.DoReplace(_tag.Artist);
                    }

                    titleReplacer = new TitleReplaceMacro(now, Device.CurrentProfileSetting.Title, channel, _tag, _program);
                    if (!string.IsNullOrEmpty(_tag.Comments))
                    {
                        _tag.Comments = titleReplacer.DoReplace(_tag.Comments);
                    }
                    if (!string.IsNullOrEmpty(_tag.Title))
                    {
                        _tag.Title = titleReplacer.DoReplace(_tag.Title);
                    }
                }

                // The file name is expanded after the tag fields, so it uses the already expanded
                // tag.
                string fileReplacement = name;

                fileReplacer = new FileNameReplaceMacro(now, Device.CurrentProfileSetting.Title, channel, _tag, _program);
                path = fileReplacer.DoReplace(fileReplacement);

                //空パスにならないようフォールバックする
                if (string.IsNullOrEmpty(path))
                {
                    // An empty expansion, such as a null or empty name, is replaced by a fixed
                    // macro pattern.
                    fileReplacement = "@YEA年@MON月@DAY日(@WEE)@HOU時@MIN分 @NAM";
                    path = fileReplacer.DoReplace(fileReplacement);
                }

                // Invalid characters from the expanded name are replaced here so expansion results
                // cannot add separators.
                char[] invalidChars = Path.GetInvalidFileNameChars();
                for (int i = 0; i < invalidChars.Length; ++i)
                {
                    char ch = invalidChars[i];
                    path = path.Replace(ch, '_');
                }

                if (path.Length > this.Device.MaxFileNameLength)
                {
                    // Cuts to MaxFileNameLength minus one and appends an ellipsis; for example, a
                    // limit of 10 and a 15-character name gives 9 characters plus "…", 10 in
                    // total, before the extension.
                    path = path.Substring(0, this.Device.MaxFileNameLength - 1) + "…";
                }
                path = Path.Combine(saveDir, path);



                //ファイルが同名という事態に備える
                string pathBase;


                // The first try has no suffix, then "(1)", "(2)" and so on; with "a.mp3" and
                // "a(1).mp3" taken, the result is "a(2).mp3". Existing directories also count as
                // taken.
                int serial = 0;
                do
                {
                    if (serial == 0) pathBase = string.Format("{0}{1}", path, Device.CurrentCompressorSetting.Extension);
                    else pathBase = string.Format("{0}({1}){2}", path, serial, Device.CurrentCompressorSetting.Extension);

                    serial++;
                } while (File.Exists(pathBase) || Directory.Exists(pathBase));

                return pathBase;
            }

            private void RecordingCompleteAction()
            {
                //Do External tool action
                if (this.Device.AddiTunesPlayList)
                {
                    // Playlist registration runs later on the shared worker queue, using the
                    // playlist name and tag flags read now.
                    Device.WorkerThread.AddWork(AddiTunesThread,
                        new AddiTunesThreadArgs(this.Device.DefaultiTunesPlayListName,
                        this.Device.iTunesTag));
                }

                if (_externalTool != null)
                {
                    // The external tool setting is copied so later edits to the original do not
                    // change the queued job.
                    ExternalToolSetting externalSetting = new ExternalToolSetting();
                    _externalTool.CopyTo(externalSetting);

                    Device.WorkerThread.AddWork(ExternalToolThread, externalSetting);
                }
            }

            /// <summary>
            /// Snapshot of the playlist settings taken when the recording stopped, handed to the
            /// worker job.
            /// </summary>
            class AddiTunesThreadArgs
            {
                string _defaultPlayListName;
                iTunesRegisterTag _registerTag;

                public string DefaultPlayListName
                {
                    get
                    {
                        return _defaultPlayListName;
                    }
                }
                public iTunesRegisterTag RegisterTag
                {
                    get
                    {
                        return _registerTag;
                    }
                }

                public AddiTunesThreadArgs(string defaultPlayListName, iTunesRegisterTag registerTag)
                {
                    this._defaultPlayListName = defaultPlayListName;
                    this._registerTag = registerTag;
                }
            }
            /// <summary>
            /// 録音したファイルを iTunes の既定のプレイリストと、RegisterTag で選んだ各タグの値と
            /// 同じ名前のプレイリストに登録します。
            /// </summary>
            unsafe void AddiTunesThread(object param)
            {
                AddiTunesThreadArgs args = (AddiTunesThreadArgs)param;
                List<string> names = new List<string>();
                // The default playlist always comes first; each selected, non-empty tag value is
                // then added as a playlist name, and repeated values are not removed.
                names.Add(args.DefaultPlayListName);

                if (_tag != null)
                {
                    if ((args.RegisterTag & iTunesRegisterTag.Title) != 0 && !string.IsNullOrEmpty(_tag.Title)) names.Add(_tag.Title);
                    if ((args.RegisterTag & iTunesRegisterTag.Album) != 0 && !string.IsNullOrEmpty(_tag.Album)) names.Add(_tag.Album);
                    if ((args.RegisterTag & iTunesRegisterTag.Artist) != 0 && !string.IsNullOrEmpty(_tag.Artist)) names.Add(_tag.Artist);
                    if ((args.RegisterTag & iTunesRegisterTag.Genre) != 0 && !string.IsNullOrEmpty(_tag.Genre)) names.Add(_tag.Genre);
                }

                foreach (string playListName in names)
                {
                    // Both strings are pinned so their character pointers stay valid during the
                    // native call.
                    fixed (char* path = _path)
                    fixed (char* name = playListName)
                    {
                        Module1.iTunes_AddiTunesPlayList(path, name);
                    }
                }
            }

            void ExternalToolThread(object param)
            {
                ExternalToolSetting externalSetting = null;

                try
                {
                    externalSetting = (ExternalToolSetting)param;

                    // The file path, profile title, channel, expanded tag and program from this
                    // recording are passed to the tool.
                    externalSetting.Execute(_path, _profileName, _channel, _tag, _program);
                }
                catch (RokuonsanException)
                {
                }

            }
        }
        #endregion
    }
}
