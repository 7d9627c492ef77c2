/*
 * Schedules timed recordings as a chain of one-shot SuspendableTimer objects. The timers share a
 * single TimerSetting and a single current-timer slot. SetRecordTimer arms a first timer ahead of
 * the requested start. When it fires, the pre-recording tool runs, a program lookup may be queued,
 * and a second timer is armed for the start; that one starts recording and, if a duration was
 * given, arms a third that stops it. Each callback reads the setting from the current timer,
 * disposes it and clears the slot before arming the next, so the slot holds one timer at a time.
 * Each change of the slot, and each IsRecording or IsPreview change, re-raises change
 * notifications for the derived state properties.
 */
using System;
using System.IO;
using System.ComponentModel;
using DorteRa.Core;
using System.Threading;
using DorteRa.Core.Radio;
using static DorteRa.Core.Radio.RadioView;

namespace RokuonsanCore
{
    /// <summary>録音サウンド デバイスを制御するクラスを提供します。</summary>
    public partial class RokuonsanDevice_Scheduler : RokuonsanDevice, IDisposable
    {
        /// <summary>
        /// Holds the pending timer of the chain, or null when none is armed; its State is the
        /// TimerSetting that the derived properties read.
        /// </summary>
        private SuspendableTimer? _recordingTimer;

        /// <summary>録音タイマーを取得、または設定します。</summary>
        private SuspendableTimer? RecordingTimer
        {
            get
            {
                return this._recordingTimer;
            }
            set
            {
                // DeleteRecordingTimer, SetRecordTimer and every callback assign through this
                // setter, even to null, so each stage change raises notifications for
                // IsRecordingTimer, RecordingTimerSetting and the properties derived from the
                // recording state.
                this._recordingTimer = value;
                this.CallPropertyChangedEvent_Timer();
            }
        }

        /// <summary>
        /// 録音タイマーが設定されているかどうかを示す値を取得します。
        /// </summary>
        public bool IsRecordingTimer
        {
            get
            {
                return this.RecordingTimer != null;
            }
        }

        /// <summary>
        /// 録音タイマーの設定を取得します。
        /// </summary>
        public TimerSetting? RecordingTimerSetting
        {
            get
            {
                // Every timer this class starts is given its TimerSetting as the state object, so
                // the cast holds; once the slot is cleared this returns null.
                return this._recordingTimer == null ? null : (TimerSetting)this._recordingTimer.State;
            }
        }

        /// <summary>
        /// 録音タイマーの設定を編集できるかどうかを示す値を取得します。
        /// </summary>
        /// <value>編集可能な場合は true、それ以外の場合は false。</value>
        public bool IsEnabledEditRecordingTimer
        {
            get
            {
                // True while any timer is armed, even during a recording, or whenever nothing is
                // recording; false only when recording with no timer, such as a manual recording
                // or a timed one with no duration after it started.
                return this.IsRecordingTimer == true || this.IsRecording == false;
            }
        }

        /// <summary>
        /// 録音途中でも再開可能かどうかを示す値を取得します。
        /// </summary>
        /// <value>録音途中でも再開可能な場合は true、それ以外の場合は false。</value>
        public bool IsSuspendable
        {
            get
            {
                // A running recording always rules it out. With a timer armed, the answer comes
                // from the setting, which stays true only until the first timer fires; with no
                // timer it is true.
                if (this.IsRecording == true)
                {
                    return false;
                }
                if (this.RecordingTimerSetting != null)
                {
                    return this.RecordingTimerSetting.IsSuspendable;
                }
                return true;
            }
        }

        /// <summary>
        /// 録音を中断できるかどうかを示す値を取得します。
        /// </summary>
        /// <value>中断できる場合は true、それ以外の場合は false。</value>
        public bool IsClausable
        {
            get
            {
                // Same condition as IsEnabledAction: nothing is recording and no timer is armed.
                return this.IsRecording == false && this.IsRecordingTimer == false;
            }
        }

        /// <summary>
        /// 録音や録音予約の設定が可能な場合は true。それ以外の場合は false。
        /// </summary>
        public bool IsEnabledAction
        {
            get
            {
                // SetRecordTimer checks this and throws when it is false, so a second reservation
                // can't be set while one is pending or a recording runs.
                return this.IsRecording == false && this.IsRecordingTimer == false;
            }
        }

        /// <summary>
        /// デバイスの現在の状態を取得します。
        /// </summary>
        public RokuonsanModelStateType StateType
        {
            get
            {
                // Flags are combined. For example, a timed recording with its stop timer armed
                // reports Recording | StopTimer, and a waiting reservation with no preview reports
                // SuspendTimer alone.
                RokuonsanModelStateType n = 0;

                n |= (this.IsPreview) ? RokuonsanModelStateType.Preview : 0;
                n |= (this.IsRecording) ? RokuonsanModelStateType.Recording : 0;

                if (this.IsRecordingTimer == true)
                {
                    // The setting is non-null here because IsRecordingTimer was just checked.
                    // IsSuspendable true means the first timer is pending. After it fires, a null
                    // StartedTime means the start timer is pending, and a set StartedTime means
                    // the stop timer is pending.
                    if (this.RecordingTimerSetting.IsSuspendable == true)
                    {
                        n |= RokuonsanModelStateType.SuspendTimer;
                    }
                    else
                    {
                        if (this.RecordingTimerSetting.StartedTime == null)
                        {
                            n |= RokuonsanModelStateType.StartTimer;
                        }
                        else
                        {
                            n |= RokuonsanModelStateType.StopTimer;
                        }
                    }
                }

                return n;
            }
        }

        /// <summary>
        /// 録音音声デバイスの設定で、RokuonsanDevice クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="profileSetting">使用するデバイスの接続情報。</param>
        public RokuonsanDevice_Scheduler(ProfileSetting profileSetting)
            : base(profileSetting)
        {
            // Subscribes to its own notifications, so IsRecording and IsPreview changes raised by
            // the base class also refresh the derived properties here.
            this.PropertyChanged += new PropertyChangedEventHandler(this.RokuonsanDevice_PropertyChanged);
        }

        /// <summary>
        /// 使用されているすべてのリソースを解放します。
        /// </summary>
        private void ReleaseResources()
        {
            DeleteRecordingTimer();
        }

        /// <summary>
        /// 指定した時間になったら録音タイマーが開始されるようにセットします。
        /// </summary>
        /// <param name="fileName">録音のファイル名。</param>
        /// <param name="tag">ファイルに記録するタグ。NULL の場合は記録しない。</param>
        /// <param name="radioProgram">ラジオの番組表。</param>
        /// <param name="directryName">録音のパス。</param>
        /// <param name="compressor">コンプレッサの設定。</param>
        /// <param name="channel">使用するラジオのチャンネル</param>
        /// <param name="beforeExternalTool">タイマー録音開始前に実行する外部ツールの設定。</param>
        /// <param name="externalTool">録音終了後に実行する外部ツールの設定。</param>
        /// <param name="beginTime">録音を開始する時間。NULL の場合はただちに開始。</param>
        /// <param name="recordingTime">録音を行う時間。NULL の場合は自動で停止しない。</param>
        /// <param name="margin">録音のマージン。</param>
        /// <param name="suspendMargin">録音を再開するマージン</param>
        public void SetRecordTimer(string fileName, AudioTag tag, RadioProgram radioProgram, string directryName,
            CompressorSetting compressor, RokuonsanChannel channel, ExternalToolSetting? beforeExternalTool, ExternalToolSetting? externalTool,
            DateTime? beginTime, TimeSpan? recordingTime, int margin, int suspendMargin)
        {
            SuspendableTimer? morningTimer = null;
            TimerSetting? _rs = null;

            // Fails while recording or while a timer is already armed.
            if (this.IsEnabledAction == false)
                throw new RokuonsanException("この操作は現在出来ません。");

            DateTime _beginTime = DateTime.MinValue;
            if (beginTime != null)
            {
                _beginTime = (DateTime)beginTime;
            }
            else
            {
                _beginTime = DateTime.Now;
            }
            // The first timer fires ahead of the start by both margins. Example: beginTime
            // 21:00:00, margin 10 and suspendMargin 60 give 20:58:50, and the second timer later
            // aims at 20:59:50. With no beginTime the base is now, so the due time is already
            // past.
            _beginTime = _beginTime.AddSeconds(-margin);
            _beginTime = _beginTime.AddSeconds(-suspendMargin);

            // The setting keeps the caller's beginTime, possibly null, rather than the shifted
            // value, and does not keep suspendMargin; later stages recompute their times from
            // BeginTime and Margin.
            _rs = new TimerSetting(fileName, tag, radioProgram, directryName, compressor, channel, beforeExternalTool, externalTool, beginTime, recordingTime, margin);
            morningTimer = new SuspendableTimer(_beginTime);
            morningTimer.SynchronizingObject = this.SynchronizingObject; /*タイマを発動させるためのスレッドにフォームを紐付け。*/
            morningTimer.Start(new TimerCallback(this._suspendableTimer_Suspend), _rs);
            // The timer enters the slot only after Start, and the setter then raises the
            // notifications, so StateType reports SuspendTimer from here on.
            this.RecordingTimer = morningTimer;
        }

        /// <summary>
        /// 録音タイマーを削除します。
        /// </summary>
        public void DeleteRecordingTimer()
        {
            // Returns without raising notifications when no timer is armed, which the stop paths
            // rely on when the slot is already empty.
            if (this.RecordingTimer == null)
            {
                return;
            }

            // The timer is disposed first, then the slot is cleared through the setter, which
            // raises the notifications.
            IDisposable? d = this.RecordingTimer;
            if (d != null)
                d.Dispose();
            this.RecordingTimer = null;
        }

        /// <summary>
        /// すべてのグラフの処理を停止します。
        /// </summary>
        public void StopGraph()
        {
            // A reservation still in its first stage survives while nothing records; in any later
            // stage, or while recording, it is removed. base.Stop is called directly, which
            // bypasses the Stop override below that always deletes the timer.
            if (this.IsSuspendable == false)
                this.DeleteRecordingTimer();
            base.Stop();
        }

        public override void StopRecording()
        {
            // Removing the timer first means a manual stop also cancels a pending stop timer. When
            // reached from _suspendableTimer_RecStop the slot is already empty.
            this.DeleteRecordingTimer();
            base.StopRecording();
        }

        /// <summary>
        /// すべての処理を停止します。
        /// </summary>
        public override void Stop()
        {
            // Stopping everything always drops the reservation, whatever its stage.
            this.DeleteRecordingTimer();
            base.Stop();
        }

        /// <summary>
        /// タイマで設定した時間までに録音できず途中に録音を中断する必要がある場合に TimeElapsed イベントが発生します。
        /// </summary>
        /// <param name="state">予約設定。</param>
        private void _suspendableTimer_Suspend(object? state)
        {
            // Read before the slot is cleared, since clearing it makes RecordingTimerSetting
            // return null.
            TimerSetting _rs = this.RecordingTimerSetting;

            if (this.RecordingTimer != null)
            {
                this.RecordingTimer.Dispose();
                this.RecordingTimer = null;
            }

            try
            {
                // Marks the reservation as past its first stage, so once the new timer is set,
                // IsSuspendable and StateType report it as waiting to start.
                _rs.IsSuspendable = false;


                if (_rs.BeforeExternalTool != null)
                {
                    // A RokuonsanException from the pre-recording tool is swallowed, so the
                    // recording itself is still scheduled.
                    try
                    {
                        _rs.BeforeExternalTool.Execute(false);
                    }
                    catch (RokuonsanException)
                    {
                        //何もしない
                    }
                }

                DateTime beginTime = DateTime.MinValue;
                if (_rs.BeginTime != null)
                {
                    beginTime = (DateTime)_rs.BeginTime;
                }
                else
                {
                    beginTime = DateTime.Now;
                }
                // A program lookup is queued only when the reservation has no program but has a
                // channel, and only if the station carries a getter.
                if (_rs.RadioProgram == null && _rs.Channel != null)
                {
                    try
                    {
                        /* チャンネルを手動で設定する場合(i.e. 再生途中に録音を開始した場合)があるので、
                         * チャンネル設定を引数で受け取っている _rs.Channel このままでは使えない。*/
                        RokuonsanChannel? channelSetting = null;
                        if (_rs.Channel != null)
                        {
                            channelSetting = _rs.Channel;
                        }
                        else
                        {
                            channelSetting = base.GetChannelSetting(this.CurrentProfileSetting);
                        }

                        if (channelSetting != null)
                        {
                            IRadioProgramGeter? geter = ((RadioViewStation)channelSetting.Station).Geter;
                            if (geter != null)
                            {
                                // The lookup runs on the thread pool and writes RadioProgram into
                                // the shared setting. _suspendableTimer_RecStart passes whatever
                                // RadioProgram holds when it fires, so the program is used only if
                                // the lookup finished first. The date passed is the requested
                                // start, before the margin is subtracted.
                                ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetRadioProgramThread),
                                    new GetRadioProgramThreadArgs(_rs, beginTime, ((RadioViewStation)channelSetting.Station).Option, geter));
                            }
                        }
                    }
                    catch (RadioProgramGeterException)
                    {
                        /* タイムアウトが起きても録音に支障はないので、とりあえず無視しておく */
                    }
                }

                // Due time of the second timer is the requested start minus Margin; for example,
                // 21:00:00 with margin 10 gives 20:59:50. With no BeginTime this is now minus the
                // margin.
                beginTime = beginTime.AddSeconds(-_rs.Margin);

                SuspendableTimer timer = new SuspendableTimer(beginTime);
                timer.SynchronizingObject = this.SynchronizingObject; /*タイマを発動させるためのスレッドにフォームを紐付け。*/
                timer.Start(new TimerCallback(this._suspendableTimer_RecStart), _rs);
                this.RecordingTimer = timer;

                // Raised once the new timer is in the slot, with the setting as payload.
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerStartWaiting, _rs);
            }
            catch (RokuonsanException rex)
            {
                // If the exception occurs before the new timer is set, no timer remains armed and
                // the reservation ends; only this event reports it.
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerError, rex);
            }
        }

        /// <summary>
        /// タイマで設定した録音開始の時間になったときに録音を開始します。
        /// </summary>
        /// <param name="state">予約設定。</param>
        private void _suspendableTimer_RecStart(object? state)
        {
            // Read the setting before clearing the timer, as in _suspendableTimer_Suspend.
            TimerSetting _rs = this.RecordingTimerSetting;

            if (this.RecordingTimer != null)
            {
                this.RecordingTimer.Dispose();
                this.RecordingTimer = null;
            }

            try
            {
                // Recording starts while the slot is empty. If it throws, StartedTime stays null,
                // no stop timer is armed, and only the error event is raised.
                this.StartRecording(_rs.FileName, _rs.Compressor, _rs.Channel, _rs.Tag, _rs.Directory, _rs.ExternalTool, _rs.RadioProgram);
                // From here StateType reports StopTimer instead of StartTimer.
                _rs.StartedTime = DateTime.Now;

                // 録音時間の指定が無い場合は自動で停止しない (通常の録音として続く)。
                if (_rs.RecordingTime != null)
                {
                    // The stop time counts from the requested start, so the margin only makes the
                    // recording begin earlier. With no fixed start, it counts from the actual start.
                    DateTime endTime = (_rs.BeginTime != null) ? (DateTime)_rs.BeginTime : (DateTime)_rs.StartedTime;
                    // Example: BeginTime 21:00:00 and RecordingTime 30 minutes stop at 21:30:00,
                    // even though the margin made recording begin at 20:59:50.
                    endTime = endTime + (TimeSpan)_rs.RecordingTime;

                    SuspendableTimer timer = new SuspendableTimer(endTime);
                    timer.SynchronizingObject = this.SynchronizingObject; /*タイマを発動させるためのスレッドにフォームを紐付け。*/
                    timer.Start(new TimerCallback(this._suspendableTimer_RecStop), _rs);
                    // With a stop timer in the slot, StateType reports Recording | StopTimer, plus
                    // Preview if set; without one, the recording continues like a manual one.
                    this.RecordingTimer = timer;
                }

                // Raised after the optional stop timer is armed.
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerStart, _rs);
            }
            catch (RokuonsanException rex)
            {
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerError, rex);
            }
        }

        /// <summary>
        /// タイマで設定した時間が経過したときに録音を停止する場合に TimeElapsed イベントが発生します。
        /// </summary>
        /// <param name="state">予約設定。</param>
        private void _suspendableTimer_RecStop(object? state)
        {
            RokuonsanException? rex = null;
            TimerSetting? _rs = null;

            // Read first for the event payload, since clearing the slot makes
            // RecordingTimerSetting null.
            _rs = this.RecordingTimerSetting;
            if (this.RecordingTimer != null)
            {
                this.RecordingTimer.Dispose();
                this.RecordingTimer = null;
            }

            try
            {
                // Calls the override, whose DeleteRecordingTimer finds the slot already empty and
                // returns; the base then stops the recording.
                this.StopRecording();
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerStop, _rs);
            }
            catch (RokuonsanException p_rex)
            {
                rex = p_rex;
                // A failure to stop is reported through the error event instead of propagating out
                // of the timer callback.
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerError, rex);
            }
        }

        private void GetRadioProgramThread(Object? data)
        {
            GetRadioProgramThreadArgs? _data = null;
            // The state is the GetRadioProgramThreadArgs built in _suspendableTimer_Suspend.
            _data = (GetRadioProgramThreadArgs)data;

            try
            {
                DateTime _date = _data.Date;
                // The result is stored on the shared setting, where _suspendableTimer_RecStart
                // reads it when the start timer fires.
                _data.Setting.RadioProgram = _data.Geter.GetProgram(_data.Arg, _date);
            }
            catch (RadioProgramGeterException)
            {
                /* タイムアウトが起きても録音に支障はないので、とりあえず無視しておく */
            }
        }

        /// <summary>
        /// タイマーに関連するプロパティの変更を通知します。
        /// </summary>
        private void CallPropertyChangedEvent_Timer()
        {
            // Runs on every change of the timer slot; the derived property names follow through
            // CallPropertyChangedEvent_Rec.
            this.CallPropertyChangedEvent("IsRecordingTimer");
            this.CallPropertyChangedEvent("RecordingTimerSetting");
            this.CallPropertyChangedEvent_Rec();
        }

        /// <summary>
        /// 録音に関連するプロパティの変更を通知します。
        /// </summary>
        private void CallPropertyChangedEvent_Rec()
        {
            // These five properties all depend on IsRecording and the timer slot, so they are
            // refreshed together.
            this.CallPropertyChangedEvent("IsClausable");
            this.CallPropertyChangedEvent("IsSuspendable");
            this.CallPropertyChangedEvent("IsEnabledAction");
            this.CallPropertyChangedEvent("IsEnabledEditRecordingTimer");
            this.CallPropertyChangedEvent("StateType");
        }

        /// <summary>
        /// IsRecording, IsPreviewプロパティが変更された場合に関連するプロパティの変更を通知します。
        /// </summary>
        private void RokuonsanDevice_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // A null or empty name means all properties changed, so it also triggers the refresh.
            // None of the names the refresh raises match the three tested here.
            if (string.IsNullOrEmpty(e.PropertyName)
                || e.PropertyName == "IsRecording"
                || e.PropertyName == "IsPreview")
            {
                this.CallPropertyChangedEvent_Rec();
            }
        }

        /// <summary>
        /// Only the disposing path releases anything, and it deletes any armed timer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
            else
            {
                /*NOP*/
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after the timer has been released.
            GC.SuppressFinalize(this);
        }

        /// <summary>録音のタイマ設定を保持するクラス。</summary>
        public class TimerSetting
        {
            /// <summary>
            /// Fields up to _margin fix the request at construction; the last three change as the
            /// reservation moves through its stages.
            /// </summary>
            private readonly string _fileName;
            private readonly AudioTag? _tag;
            private readonly string _directory;
            private readonly CompressorSetting _compressor;
            private readonly RokuonsanChannel _channel;
            private readonly ExternalToolSetting? _beforeExternalTool;
            private readonly ExternalToolSetting? _externalTool;
            private readonly DateTime? _beginTime;
            private readonly TimeSpan? _recordingTime;
            private readonly int _margin;
            /// <summary>
            /// Set by _suspendableTimer_RecStart when recording starts; null before that.
            /// </summary>
            private DateTime? _startedTime;
            /// <summary>
            /// Starts true and is set to false once the first timer fires.
            /// </summary>
            private bool _isSuspendable;
            /// <summary>
            /// May be filled in later by the thread-pool lookup when the request had no program.
            /// </summary>
            private RadioProgram? _radioProgram;

            /// <summary>録音のファイル名を取得します。</summary>
            public string FileName
            {
                get
                {
                    return this._fileName;
                }
            }

            /// <summary>ファイルに記録するタグ。NULL の場合は記録しない。</summary>
            public AudioTag? Tag
            {
                get { return this._tag; }
            }

            /// <summary>録音の保存先パスを取得します。</summary>
            public string Directory
            {
                get
                {
                    return this._directory;
                }
            }

            /// <summary>録音のコンプレッサの設定を取得します。</summary>
            public CompressorSetting Compressor
            {
                get { return this._compressor; }
            }

            /// <summary>録音で使用するチャンネル設定を取得します。</summary>
            public RokuonsanChannel Channel
            {
                get { return this._channel; }
            }

            /// <summary>録音開始前に実行する外部ツールの設定。NULL の場合は実行しない。</summary>
            public ExternalToolSetting? BeforeExternalTool
            {
                get { return this._beforeExternalTool; }
            }

            /// <summary>録音終了後に実行する外部ツールの設定。NULL の場合は実行しない。</summary>
            public ExternalToolSetting? ExternalTool
            {
                get { return this._externalTool; }
            }

            /// <summary>録音を開始する時間を取得します。NULL の場合はただちに開始します。</summary>
            public DateTime? BeginTime
            {
                get { return this._beginTime; }
            }

            /// <summary>録音を行う時間を取得します。NULL の場合は自動で停止しない。</summary>
            public TimeSpan? RecordingTime
            {
                get { return this._recordingTime; }
            }

            /// <summary>録音のマージンを取得します。</summary>
            public int Margin
            {
                get
                {
                    return this._margin;
                }
            }

            /// <summary>録音を実際に開始した時刻を取得または設定します。</summary>
            public DateTime? StartedTime
            {
                get
                {
                    return this._startedTime;
                }
                set
                {
                    this._startedTime = value;
                }
            }

            /// <summary>
            /// 録音を途中で開始できる場合は true。できない場合は false。
            /// </summary>
            public bool IsSuspendable
            {
                get
                {
                    return this._isSuspendable;
                }
                set
                {
                    this._isSuspendable = value;
                }
            }

            /// <summary>
            /// 録音を行うラジオ番組情報を取得または設定します。
            /// </summary>
            public RadioProgram? RadioProgram
            {
                get
                {
                    return this._radioProgram;
                }
                set
                {
                    this._radioProgram = value;
                }
            }

            /// <summary>TimerSetting クラスの新しいインスタンスを初期化します。</summary>
            /// <param name="fileName">録音のファイル名。</param>
            /// <param name="tag">ファイルに記録するタグ。NULL の場合は記録しない。</param>
            /// <param name="radioProgram">ラジオの番組表。</param>
            /// <param name="directory">録音のパス。</param>
            /// <param name="compressor">コンプレッサの設定。</param>
            /// <param name="channel">使用するラジオのチャンネル</param>
            /// <param name="beforeExternalTool">タイマー録音開始前に実行する外部ツールの設定。</param>
            /// <param name="externalTool">録音終了後に実行する外部ツールの設定。</param>
            /// <param name="beginTime">録音を開始する時間。NULL の場合はただちに開始。</param>
            /// <param name="recordingTime">録音を行う時間。NULL の場合は自動で停止しない。</param>
            /// <param name="margin">録音のマージン。</param>
            public TimerSetting(string fileName, AudioTag? tag, RadioProgram radioProgram, string directory,
                CompressorSetting compressor, RokuonsanChannel channel, ExternalToolSetting? beforeExternalTool, ExternalToolSetting? externalTool,
                DateTime? beginTime, TimeSpan? recordingTime, int margin)
            {
                this._directory = directory;
                this._fileName = fileName;
                this._tag = tag;
                this._radioProgram = radioProgram;
                this._compressor = compressor;
                this._channel = channel;
                this._externalTool = externalTool;
                this._beforeExternalTool = beforeExternalTool;
                this._beginTime = beginTime;
                this._recordingTime = recordingTime;
                this._margin = margin;
                // A new setting always starts in the first stage.
                this._isSuspendable = true;
            }
        }

        /// <summary>
        /// Bundles what the thread-pool lookup needs, since a WaitCallback takes a single state
        /// object.
        /// </summary>
        private class GetRadioProgramThreadArgs
        {
            private readonly TimerSetting _setting;
            private readonly DateTime _date;
            private readonly string _arg;
            private readonly IRadioProgramGeter _geter;

            public TimerSetting Setting
            {
                get
                {
                    return this._setting;
                }
            }

            public DateTime Date
            {
                get
                {
                    return this._date;
                }
            }

            public string Arg
            {
                get
                {
                    return this._arg;
                }
            }

            public IRadioProgramGeter Geter
            {
                get
                {
                    return this._geter;
                }
            }

            public GetRadioProgramThreadArgs(TimerSetting setting, DateTime date, string arg, IRadioProgramGeter geter)
            {
                // setting and geter must be non-null; arg is stored as given, even when null.
                if (setting == null)
                    throw new ArgumentNullException("setting");
                if (geter == null)
                    throw new ArgumentNullException("geter");

                this._setting = setting;
                this._date = date;
                this._arg = arg;
                this._geter = geter;
            }
        }
    }
}
