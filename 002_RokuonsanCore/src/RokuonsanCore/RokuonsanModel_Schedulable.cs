/*
 * Schedules a recording in two timed stages on top of the base recording model. SetRecordTimer
 * fills a missing profile, compressor and channel from the current ones. It then starts a
 * SuspendableTimer that fires early enough for the computer to resume. Its callback
 * _suspendableTimer_Suspend replaces that timer with a second one aimed at the recording start
 * minus the margin, and may fetch program details on the thread pool meanwhile. RecordingTimer
 * holds the pending timer, and one TimerSetting object is passed from stage to stage. While a
 * timer exists, closing and further actions are refused, and StateType and IsSuspendable report
 * which stage is pending.
 */
using System;
using System.Windows.Forms;
using DorteRa.Core;
using DorteRa.Core.Radio;
using Rokuonsan;
using System.ComponentModel;

namespace RokuonsanCore
{
    /// <summary>
    /// スケジュール実行可能な録音サービスを表すオブジェクトを提供します。
    /// </summary>
    public partial class RokuonsanModel_Schedulable : RokuonsanModel
    {
        /// <summary>
        /// Holds the pending schedule timer, or null when nothing is scheduled. Each stage disposes
        /// the old timer and stores the next one through RecordingTimer so the change notifications
        /// fire.
        /// </summary>
        private SuspendableTimer _recordingTimer;

        /// <summary>
        /// 録音完了アクションを取得または設定します。
        /// </summary>
        public ScheduleCompleteAction ScheduleAction { get; set; }

        private SuspendableTimer RecordingTimer
        {
            get { return _recordingTimer; }
            set {
                _recordingTimer = value;

                // Every property raised here is computed from the timer, so bindings on them
                // refresh whenever a schedule is added, moved to its next stage or removed.
                CallPropertyChangedEvent("RecordingTimer");
                CallPropertyChangedEvent("IsRecordingTimer");
                CallPropertyChangedEvent("IsSuspendable");
                CallPropertyChangedEvent("IsEnabledAction");
                CallPropertyChangedEvent("IsEnabledEditRecordingTimer");
                CallPropertyChangedEvent("StateType");
            }
        }

        /// <summary>
        /// 録音スケジュールの設定を取得します。
        /// </summary>
        public TimerSetting RecordingTimerSetting
        {
            get
            {
                // No timer means no schedule, so callers such as IsSuspendable and StateType must
                // check for null or go through IsRecordingTimer first.
                if (_recordingTimer == null)
                {
                    return null;
                }
                else
                {
                    // Both timers created in this class are started with a TimerSetting as their
                    // state argument. The same setting object is therefore seen across both
                    // stages, along with its later changes to IsSuspendable and RadioProgram.
                    return (TimerSetting)_recordingTimer.State;
                }
            }
        }

        /// <summary>
        /// 録音スケジュールが登録されているかどうかを取得します。
        /// </summary>
        public bool IsRecordingTimer
        {
            get { return this.RecordingTimer != null; }
        }

        /// <summary>
        /// 録音スケジュール設定が編集できる状態かどうかを取得します。
        /// </summary>
        public bool IsEnabledEditRecordingTimer
        {
            get
            {
                // With a schedule registered, editing is always allowed; without one, it is
                // allowed only while no recording is running.
                if (this.IsRecordingTimer) return true;
                return !this.IsRecording;
            }
        }

        /// <summary>
        /// コンピューターを一時停止可能かどうかを取得します。
        /// </summary>
        public override bool IsSuspendable
        {
            get {
                if (!base.IsSuspendable) return false;

                // The setting's flag starts true and is cleared by _suspendableTimer_Suspend.
                // Suspending is therefore allowed while the first stage is pending, but not once
                // that stage has fired.
                if (this.RecordingTimerSetting != null)
                {
                    return this.RecordingTimerSetting.IsSuspendable;
                }
                return true;
            }
        }

        /// <summary>
        /// Rokuonsanを終了することが可能かどうかを取得します。
        /// </summary>
        public override bool IsClausable
        {
            get
            {
                if (!base.IsClausable) return false;
                // Any registered schedule blocks closing, even in its first waiting stage.
                return !this.IsRecordingTimer;
            }
        }

        /// <summary>
        /// 操作が可能かどうかを取得します。
        /// </summary>
        public override bool IsEnabledAction
        {
            get
            {
                if (!base.IsEnabledAction) return false;
                // This also makes SetRecordTimer throw whenever a schedule is already registered,
                // so only one schedule can exist at a time.
                return !this.IsRecordingTimer;
            }
        }

        /// <summary>
        /// 現在の録音サービスの状態を取得します。
        /// </summary>
        public override RokuonsanModelStateType StateType
        {
            get
            {
                // The base state is treated as bit flags, and at most one schedule flag is added
                // on top.
                int result = (int)base.StateType;

                // The stage is read from the setting. Still suspendable means the first timer is
                // pending (SuspendWaiting). After that stage, a null StartedTime means waiting for
                // the start (RecordingWaiting), and a StartedTime value means the scheduled
                // recording is running (TimerRecording).
                if (this.IsRecordingTimer)
                {
                    if (this.RecordingTimerSetting.IsSuspendable)
                    {
                        result |= (int)RokuonsanModelStateType.SuspendWaiting;
                    }
                    else if (this.RecordingTimerSetting.StartedTime == null)
                    {
                        result |= (int)RokuonsanModelStateType.RecordingWaiting;
                    }
                    else
                    {
                        result |= (int)RokuonsanModelStateType.TimerRecording;
                    }
                }

                return (RokuonsanModelStateType)result;
            }
        }


        /// <summary>
        /// スケジュールの録音が完了する直前に発生します。
        /// </summary>
        public event CancelEventHandler SchedulableCompleteActioning;

        #region コンストラクタ

        /// <summary>
        /// RokuonsanModel（スケジュール実行可能な録音サービス）オブジェクトの新しいインスタンスを初期化します。
        /// </summary>
        public RokuonsanModel_Schedulable()
        {
            // No completion action is set until a caller sets one.
            this.ScheduleAction = ScheduleCompleteAction.Non;

            try
            {
                // Lets the pending timer follow later changes of SynchronizingObject. If
                // subscribing fails, the base resources are released before the exception is
                // rethrown.
                this.PropertyChanged += RokuonsanModel_PropertyChanged;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        #endregion
        #region public メソッド

        /// <summary>
        /// 現在進行中の何かを停止します。
        /// 一時停止可能でない場合、予約されていたスケジュールは削除します。
        /// </summary>
        public override void StopGraph()
        {
            // While the schedule is still in its first, suspendable stage, it survives StopGraph.
            // After that stage has fired, stopping the graph also cancels the schedule.
            if (!this.IsSuspendable)
            {
                this.DeleteRecordingTimer();
            }
            base.StopGraph();
        }

        /// <summary>
        /// RokuonsanModelを停止し予約されている録音スケジュールを削除します。
        /// </summary>
        public override void StopRecording()
        {
            // The schedule is removed before the base stop, so stopping a recording also cancels
            // any pending stage.
            this.DeleteRecordingTimer();
            base.StopRecording();
        }

        /// <summary>
        /// 現在進行中の何かを停止します。
        /// 予約されていたスケジュールは削除します。
        /// </summary>
        public override void Stop()
        {
            this.DeleteRecordingTimer();
            base.Stop();
        }

        /// <summary>
        /// 実行するスケジュール録音のタイマーを登録します。
        /// </summary>
        /// <param name="fileName">作成される（予定の）ファイルの名前。</param>
        /// <param name="tag">録音の内容に合わせたタグ。null可。</param>
        /// <param name="radioProgram">再生している番組。null可。</param>
        /// <param name="directryName">作成される（予定の）ファイルのあるディレクトリ。</param>
        /// <param name="profile">プロファイル。null可。</param>
        /// <param name="compressor">音声圧縮のプロファイル。null可。</param>
        /// <param name="channel">録音に使用するチャンネル。null可。</param>
        /// <param name="beforeExternalTool">準備処理をする外部ツール。null可。</param>
        /// <param name="externalTool">終了時に処理をする外部ツール。null可。</param>
        /// <param name="beginTime">録音処理を開始する日時。</param>
        /// <param name="recordingTime">録音をする時間。或いは null は終了時間。</param>
        /// <param name="margin">録音開始に遅れないための余裕時間。</param>
        /// <param name="suspendMargin">コンピューター再開にかかる推定時間。</param>
        public void SetRecordTimer(string fileName, AudioTag tag, RadioProgram radioProgram, string directryName, ProfileSetting profile, CompressorSetting compressor, RokuonsanChannel channel, ExternalToolSetting beforeExternalTool, ExternalToolSetting externalTool, ValueType beginTime, ValueType recordingTime, int margin, int suspendMargin)
        {
            DateTime surstart;
            SuspendableTimer surTimer = null;

            // Fails while a schedule already exists or while the base model refuses actions.
            if (!this.IsEnabledAction)
            {
                throw new RokuonsanException("この操作は現在出来ません。");
            }

            // A null profile, compressor or channel is replaced by the model's current one. The
            // setting then keeps the objects selected at this moment.
            if (profile == null)
            {
                profile = this.CurrentProfileSetting;
            }

            if (compressor == null)
            {
                compressor = this.CurrentCompressorSetting;
            }

            if (channel == null)
            {
                channel = this.CurrentChannel;
            }

            surstart = new DateTime();
            // beginTime is a boxed DateTime or null, and null means start now.
            if (beginTime != null)
            {
                surstart = (DateTime)beginTime;
            }
            else
            {
                surstart = DateTime.Now;
            }
            // The first timer fires margin plus suspendMargin seconds early. For a begin time of
            // 10:00:00 with margin 30 and suspendMargin 60, it fires at 09:58:30, and the second
            // stage later aims at 09:59:30.
            surstart = surstart.AddSeconds(-margin);
            surstart = surstart.AddSeconds(-suspendMargin);

            // The setting keeps the unshifted beginTime (possibly null) and the margin, but not
            // suspendMargin, because the second stage recomputes its own start from these.
            TimerSetting setting = new TimerSetting(fileName, tag, radioProgram, directryName, profile, compressor, channel, beforeExternalTool, externalTool, beginTime, recordingTime, margin);

            surTimer = new SuspendableTimer(surstart);
            // The timer copies the model's current synchronizing object; later changes are passed
            // on by RokuonsanModel_PropertyChanged.
            surTimer.SynchronizingObject = this.SynchronizingObject;
            surTimer.Start(new System.Threading.TimerCallback(_suspendableTimer_Suspend), setting);

            // Stored through the property so the state and availability notifications fire.
            this.RecordingTimer = surTimer;
        }

        /// <summary>
        /// 登録先録音スケジュールタイマーを削除します。
        /// </summary>
        public void DeleteRecordingTimer()
        {
            // Does nothing when no schedule exists. Otherwise the timer is disposed, and clearing
            // it through the setter re-raises the notifications, after which IsRecordingTimer is
            // false.
            if (this.RecordingTimer != null)
            {
                IDisposable timer = this.RecordingTimer;
                if (timer != null) timer.Dispose();
                this.RecordingTimer = null;
            }
        }

        #endregion
        #region 録音スケジュールタイマー

        /// <summary>
        /// First-stage callback, fired margin plus suspendMargin seconds before the start. It
        /// ignores its state argument, reads the setting from the current timer, and then swaps in
        /// the second timer.
        /// </summary>
        private void _suspendableTimer_Suspend(object state)
        {
            TimerSetting timerSetting = null;
            DateTime recstart;
            RokuonsanChannel setChannelOrNull = null;
            SuspendableTimer surTimer = null;
            IRadioProgramGeter geter = null;
            string arg = null;

            // Must be read before the timer is cleared below, because RecordingTimerSetting
            // returns null once RecordingTimer is null.
            timerSetting = this.RecordingTimerSetting;

            if (this.RecordingTimer != null)
            {
                IDisposable timer = this.RecordingTimer;
                if (timer != null) timer.Dispose();
                this.RecordingTimer = null;
            }

            try
            {
                // Clearing the flag moves StateType from SuspendWaiting to RecordingWaiting and
                // makes the model report itself not suspendable, so StopGraph now deletes the
                // schedule.
                timerSetting.IsSuspendable = false;

                if (timerSetting.BeforeExternalTool != null)
                {
                    // A RokuonsanException from the preparation tool is ignored so the schedule
                    // still proceeds.
                    try
                    {
                        timerSetting.BeforeExternalTool.Execute(false);
                    }
                    catch (RokuonsanException)
                    {
                    }
                }

                recstart = new DateTime();
                // Same rule as in SetRecordTimer: a null begin time means the moment this stage
                // runs.
                if (timerSetting.BeginTime != null)
                {
                    recstart = (DateTime)timerSetting.BeginTime;
                }
                else
                {
                    recstart = DateTime.Now;
                }

                // Program details are looked up only when none were given. The lookup uses the
                // explicit channel, or else the channel found for the profile.
                if (timerSetting.RadioProgram == null)
                {
                    if (timerSetting.Channel != null || timerSetting.Profile != null)
                    {
                        try
                        {
                            setChannelOrNull = null;
                            if (timerSetting.Channel != null) setChannelOrNull = timerSetting.Channel;
                            else if (timerSetting.Profile != null) setChannelOrNull = GetChannelSetting(timerSetting.Profile);

                            if (setChannelOrNull != null)
                            {
                                geter = this.RadioProgramGeter;
                                if (geter != null)
                                {
                                    // The station option keyed by the lookup type's GUID supplies
                                    // the query argument; a null or empty value skips the lookup.
                                    arg = setChannelOrNull.Station.Option[geter.GetType().GUID];
                                    if (!string.IsNullOrEmpty(arg))
                                    {
                                        // The lookup runs on the thread pool so this callback does
                                        // not wait for it. It receives recstart before the margin
                                        // is subtracted below, because the DateTime value is
                                        // copied into the arguments.
                                        System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetRadioProgramThread), new GetRadioProgramThreadArgs(timerSetting, recstart, arg, geter));
                                    }
                                }
                            }
                        }
                        catch (RadioProgramGeterException)
                        {
                        }
                    }
                }

                // The second timer fires Margin seconds before the start, e.g. at 09:59:30 for a
                // 10:00:00 start with margin 30.
                recstart = recstart.AddSeconds(-timerSetting.Margin);
                surTimer = new SuspendableTimer(recstart);
                surTimer.SynchronizingObject = this.SynchronizingObject;
                surTimer.Start(new System.Threading.TimerCallback(_suspendableTimer_RecStart), timerSetting);

                this.RecordingTimer = surTimer;

                // A RokuonsanException thrown before the new timer is stored leaves no schedule
                // registered and is reported as RecordingTimerError instead.
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerStartWaiting, timerSetting);
            }
            catch (RokuonsanException ex)
            {
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerError, ex);
            }
        }

        /// <summary>
        /// Stop-stage callback. It clears the timer first, so the DeleteRecordingTimer call inside
        /// StopRecording finds nothing to dispose. It then stops, reports RecordingTimerStop with
        /// the finished setting and adds the completion step to the worker thread.
        /// </summary>
        private void _suspendableTimer_RecStop(object state)
        {
            SuspendableTimer surTimer = null;
            RokuonsanException returnEx = null;
            TimerSetting timerSetting = null;

            timerSetting = this.RecordingTimerSetting;

            if (this.RecordingTimer != null)
            {
                IDisposable timer = this.RecordingTimer;
                if (timer != null) timer.Dispose();
                this.RecordingTimer = null;
            }

            try
            {
                this.StopRecording();
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerStop, timerSetting);
                base.WorkerThread.AddWork(ScheduleCompleteActioningThread, null, 99, true);
            }
            catch (RokuonsanException ex)
            {
                returnEx = ex;
                base.OnRokuonsanEvent(RokuonsanEventType.RecordingTimerError, returnEx);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and writes the fetched program directly onto the shared
        /// TimerSetting, which later stages read. A RadioProgramGeterException leaves RadioProgram
        /// unset.
        /// </summary>
        private void GetRadioProgramThread(object data)
        {
            GetRadioProgramThreadArgs args = null;
            args = (GetRadioProgramThreadArgs)data;

            try
            {
                DateTime surDate = args.Date;
                args.Setting.RadioProgram = args.Geter.GetProgram(args.Arg, surDate);
            }
            catch (RadioProgramGeterException)
            {
            }
        }

        #endregion
        #region イベント

        void RokuonsanModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The pending timer copied the old SynchronizingObject when it was created, so it is
            // given the new one here.
            if (e.PropertyName == "SynchronizingObject")
            {
                if (this.RecordingTimer != null)
                {
                    this.RecordingTimer.SynchronizingObject = this.SynchronizingObject;
                }
            }
        }

        #endregion
        #region 録音スケジュール完了アクション

        /// <summary>
        /// Runs the completion action passed in as data. Values without a case, including Non, do
        /// nothing.
        /// </summary>
        void ScheduleCompleteActionThread(object data)
        {
            var action = (ScheduleCompleteAction)data;
            switch (action)
            {
                default:
                    break;

                case ScheduleCompleteAction.Close:
                    // Close and Shutdown proceed only when IsClausable allows, which is false
                    // while any schedule is still registered.
                    if (this.IsClausable)
                    {
                        Application.Exit();
                    }
                    break;

                case ScheduleCompleteAction.Shutdown:
                    if (this.IsClausable)
                    {
                        this.ShutdownWindows();
                    }
                    break;

                case ScheduleCompleteAction.Suspend:
                    // Suspend and Hibernate first check IsSuspendable. Both calls pass false for
                    // force and for disableWakeEvent, so wake events stay enabled.
                    if (this.IsSuspendable)
                    {
                        Application.SetSuspendState(PowerState.Suspend, false, false);
                    }
                    break;

                case ScheduleCompleteAction.Hibernate:
                    if (this.IsSuspendable)
                    {
                        Application.SetSuspendState(PowerState.Hibernate, false, false);
                    }
                    break;
            }
        }

        #endregion
        #region プライベートクラス

        /// <summary>
        /// スケジュールタイマー設定を提供します。
        /// </summary>
        public class TimerSetting
        {
            /// <summary>
            /// Most values are fixed at construction; only StartedTime, IsSuspendable and
            /// RadioProgram have setters.
            /// </summary>
            private string _fileName;
            private AudioTag _tag;
            private string _directory;
            private ProfileSetting _profile;
            private CompressorSetting _compressor;
            private RokuonsanChannel _channel;
            private ExternalToolSetting _beforeExternalTool;
            private ExternalToolSetting _externalTool;
            /// <summary>
            /// Begin and recording times are boxed DateTime or null; the code here casts BeginTime
            /// to DateTime only when it is not null.
            /// </summary>
            private ValueType _beginTime;
            private ValueType _recordingTime;
            private int _margin;
            private ValueType _startedTime;
            /// <summary>
            /// True from construction until the first stage fires; it drives the model's
            /// IsSuspendable and StateType.
            /// </summary>
            private bool _isSuspendable;
            private RadioProgram _radioProgram;

            /// <summary>
            /// 作成するファイルの名前を取得します。
            /// </summary>
            public string FileName
            {
                get { return _fileName; }
            }

            /// <summary>
            /// 録音に適用するタグを表すオブジェクトを取得します。
            /// </summary>
            public AudioTag Tag
            {
                get { return _tag; }
            }

            /// <summary>
            /// 録音処理を開始するディレクトリの名前を取得します。
            /// </summary>
            public string Directory
            {
                get { return _directory; }
            }

            /// <summary>
            /// 使用するプロファイルを表すオブジェクトを取得します。
            /// </summary>
            public ProfileSetting Profile
            {
                get { return _profile; }
            }

            /// <summary>
            /// 使用する音声圧縮の設定を表すオブジェクトを取得します。
            /// </summary>
            public CompressorSetting Compressor
            {
                get { return _compressor; }
            }

            /// <summary>
            /// 使用するチャンネルを表すオブジェクトを取得します。
            /// </summary>
            public RokuonsanChannel Channel
            {
                get { return _channel; }
            }

            /// <summary>
            /// 録音開始前に実行する外部ツールを表すオブジェクトを取得します。
            /// </summary>
            public ExternalToolSetting BeforeExternalTool
            {
                get { return _beforeExternalTool; }
            }

            /// <summary>
            /// 録音終了時に実行する外部ツールを表すオブジェクトを取得します。
            /// </summary>
            public ExternalToolSetting ExternalTool { 
                get { return _externalTool; }
            }

            /// <summary>
            /// 録音処理を開始する日時を表すオブジェクトを取得します。
            /// </summary>
            public ValueType BeginTime
            {
                get { return _beginTime; }
            }

            /// <summary>
            /// 録音する時間を表すオブジェクトを取得します。
            /// </summary>
            public ValueType RecordingTime
            {
                get { return _recordingTime; }
            }

            /// <summary>
            /// 録音開始が遅れないようにする余裕時間を取得します。
            /// </summary>
            public int Margin
            {
                get { return _margin; }
            }

            /// <summary>
            /// 録音が開始された日時を表すオブジェクトを取得または設定します。
            /// </summary>
            public ValueType StartedTime
            {
                get { return _startedTime; }
                set { _startedTime = value; }
            }

            /// <summary>
            /// 録音が一時停止可能かどうかを表す値を取得または設定します。
            /// </summary>
            public bool IsSuspendable
            {
                get { return _isSuspendable; }
                set { _isSuspendable = value; }
            }

            /// <summary>
            /// 番組情報を表すオブジェクトを取得または設定します。
            /// </summary>
            public RadioProgram RadioProgram { get { return _radioProgram; } set { _radioProgram = value; } }

            /// <summary>
            /// RokuonsanModel.TimerSettingオブジェクトの新しいインスタンスを初期化します。
            /// </summary>
            /// <param name="fileName">作成するファイルの名前。</param>
            /// <param name="tag">録音に適用するタグ。null可。</param>
            /// <param name="radioProgram">番組情報。null可。</param>
            /// <param name="directory">録音処理を開始するディレクトリ名。</param>
            /// <param name="profile">使用するプロファイル。</param>
            /// <param name="compressor">使用する音声圧縮の設定。</param>
            /// <param name="channel">使用するチャンネル。</param>
            /// <param name="beforeExternalTool">録音開始時に実行する外部ツール。</param>
            /// <param name="externalTool">録音終了時に実行する外部ツール。</param>
            /// <param name="beginTime">録音処理を開始する日時。</param>
            /// <param name="recordingTime">録音する時間。</param>
            /// <param name="margin">録音開始が遅れないようにする余裕時間。</param>
            public TimerSetting(string fileName, AudioTag tag, RadioProgram radioProgram, string directory, ProfileSetting profile, CompressorSetting compressor, RokuonsanChannel channel, ExternalToolSetting beforeExternalTool, ExternalToolSetting externalTool, ValueType beginTime, ValueType recordingTime, int margin)
            {
                _directory = directory;
                _fileName = fileName;
                _tag = tag;
                _radioProgram = radioProgram;
                _profile = profile;
                _compressor = compressor;
                _channel = channel;
                _externalTool = externalTool;
                _beforeExternalTool = beforeExternalTool;
                _beginTime = beginTime;
                _recordingTime = recordingTime;
                _margin = margin;
                // Starts true so a new schedule begins in the suspendable first stage.
                _isSuspendable = true;
            }
        }

        /// <summary>
        /// Bundles the values for GetRadioProgramThread, since a WaitCallback takes a single
        /// object.
        /// </summary>
        private class GetRadioProgramThreadArgs
        {
            private TimerSetting _setting;
            private DateTime _date;
            private string _arg;
            private IRadioProgramGeter _geter;

            public TimerSetting Setting { get { return _setting; } }
            public DateTime Date { get { return _date; } }
            public string Arg { get { return _arg; } }
            public IRadioProgramGeter Geter { get { return _geter; } }

            public GetRadioProgramThreadArgs(TimerSetting setting, DateTime date, string arg, IRadioProgramGeter geter)
            {
                // Rejects a null setting or geter and a null or empty arg, all with
                // ArgumentNullException. The caller checks arg for emptiness before constructing,
                // so that case does not arise there.
                if (setting == null)
                {
                    throw new ArgumentNullException("setting");
                }
                else if (string.IsNullOrEmpty(arg))
                {
                    throw new ArgumentNullException("arg");
                }
                else if (geter == null)
                {
                    throw new ArgumentNullException("geter");
                }

                _setting = setting;
                _date = date;
                _arg = arg;
                _geter = geter;
            }
        }

        #endregion
    }
}
