/*
 * Plays one audio file at a time through a Player object and publishes its state through
 * PropertyChanged. Start(path, type) stops any current playback and records the file in a
 * most-recent-first history. It then either opens the file with its associated program, when the
 * extension maps to External, or builds and starts a Player, after which it attaches a lyrics view
 * and reads the file's tags. Stop detaches and disposes the Player and clears the lyrics and tags,
 * and a completion event from the Player calls Stop itself. _player being non-null is what IsPlay
 * reports, and most getters fall back to zero, null or TimeSpan.Zero when it is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Web;
using System.Windows.Forms;

using DorteRa;
using DorteRa.Core;
using DorteRa.Core.NGraph;
using DorteRa.Core.Lyrics;

namespace RokuonsanCore
{
    /// <summary>
    /// 音声を再生するコンポーネント
    /// </summary>
    public partial class RokuonsanPlayer : INotifyPropertyChanged, IPreviewTarget, IDisposable
    {
        #region フィールド----------------

        /// <summary>
        /// Non-null exactly while a file is loaded. It is assigned only after the Player has
        /// started, and Stop clears it before disposing.
        /// </summary>
        Player _player = null;
        /// <summary>
        /// Volume and rate are kept even when nothing is playing and are copied onto each new
        /// Player in Start.
        /// </summary>
        int _volume = 100;
        double _rate = 1.0d;
        CurrentLyricsView _currentLyricsView = null;
        string _playAudioTitle = null;
        string _playAudioArtist = null;
        string _playAudioAlbum = null;
        string _playAudioGenre = null;
        string _playAudioTrack = null;
        string _playAudioYear = null;
        string _playAudioComment = null;
        string _outputDevice = null;
        /// <summary>
        /// Handed to every Player and lyrics view that Start creates, which is why the constructor
        /// refuses null.
        /// </summary>
        ISynchronizeInvoke _synchronizingObject;
        /// <summary>
        /// Most recent first, with no duplicates, and trimmed to MaxLogCount by AddPlayedFile.
        /// </summary>
        List<string> _playedFiles = new List<string>();
        int _maxLogCount = 10;
        bool _notLogCompletePlayedFile = true;
        int _readWaitSecond = 1;
        List<RokuonsanModelMediaFilePlayMode> _mediaFilePlayModes = new List<RokuonsanModelMediaFilePlayMode>();

        #endregion

        #region プロパティ-----------------

        /// <summary>
        /// 音量設定(0~100)
        /// </summary>
        public int Volume
        {
            get
            {
                return this._volume;
            }
            set
            {
                GraphBase.GraphException ex = null;

                // Only a real change is pushed to a running player. If the player rejects it, the
                // exception is thrown before _volume is stored, so the old value remains. When
                // nothing is playing, the value is only stored and is applied at the next Start.
                if (value != this.Volume)
                {
                    if (this.IsPlay)
                    {
                        try
                        {
                            this._player.Volume = value;
                        }
                        catch (GraphBase.GraphException exi)
                        {
                            ex = exi;
                            throw new RokuonsanException("音量を変更出来ませんでした。", ex);
                        }
                    }
                }

                this._volume = value;

                this.CallPropertyChangedEvent("Volume");
            }
        }

        public int RateInteger
        {
            get
            {
                // Rate as a truncated percentage: 1.25 gives 125, and 0.999 gives 99.
                return (int)(100 * this.Rate);
            }
            set
            {
                // The double cast keeps the fraction: 150 gives 1.5, whereas integer division
                // would give 1.
                this.Rate = (double)value / 100;
            }
        }

        /// <summary>
        /// 再生速度(0.0~2.1)
        /// </summary>
        public double Rate
        {
            get
            {
                return this._rate;
            }
            set
            {
                GraphBase.GraphException ex = null;

                try
                {
                    if (this.IsPlay)
                    {
                        this._player.Rate = value;
                    }
                    // Stored and announced only after a running player has accepted the rate, so a
                    // failure leaves the old rate in place.
                    this._rate = value;
                    this.CallPropertyChangedEvent("Rate");
                    this.CallPropertyChangedEvent("RateInteger");
                }
                catch (GraphBase.GraphException exi)
                {
                    ex = exi;
                    throw new RokuonsanException("再生レートの変更に失敗しました。", ex);
                }
            }
        }

        /// <summary>
        /// 再生中かどうかを取得します。
        /// </summary>
        public bool IsPlay
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (this._player != null);
            }
        }

        /// <summary>
        /// 一時停止中かどうかを取得します。
        /// </summary>
        public bool IsPause
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (!IsPlay)
                    return false;

                bool res;
                GraphBase.GraphException ex = null;
                try
                {
                    // Asks the running player every time rather than caching the state, so a pause
                    // made elsewhere on the player is still seen.
                    res = this._player.GetIsPaused();
                }
                catch (GraphBase.GraphException exi)
                {
                    ex = exi;
                    throw new RokuonsanException("再生状態の取得に失敗しました。", ex);
                }
                return res;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                GraphBase.GraphException ex = null;

                if (!IsPlay)
                    throw new RokuonsanException("再生中ではありません。");

                // The same Pause call is made whether value is true or false. It runs only when
                // the requested state differs from the current one, so setting true while already
                // paused does nothing.
                if (value != this.IsPause)
                {
                    try
                    {
                        this._player.Pause();

                        this.CallPropertyChangedEvent("IsPause");
                    }
                    catch (GraphBase.GraphException exi)
                    {
                        ex = exi;
                        throw new RokuonsanException("ポーズに失敗しました。", ex);
                    }
                }
            }
        }

        /// <summary>
        /// 再生中のファイルのフルパスを取得します。
        /// </summary>
        public string PlayFile
        {
            get
            {
                if (!IsPlay)
                    return null;

                return this._player.Path;
            }
        }

        /// <summary>
        /// 再生時間を取得します。
        /// </summary>
        public TimeSpan PlayTime
        {
            get
            {
                if (!IsPlay)
                    return TimeSpan.Zero;

                try
                {
                    // Position and time failures return zero instead of throwing, so readers of
                    // these properties never see a GraphException.
                    return this._player.GetPlayTime();
                }
                catch (GraphBase.GraphException)
                {
                    return TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// 再生終了時間を取得します。
        /// </summary>
        public TimeSpan EndTime
        {
            get
            {
                if (!IsPlay)
                    return TimeSpan.Zero;

                try
                {
                    return this._player.GetMaxPlayTime();
                }
                catch (GraphBase.GraphException)
                {
                    // If the length cannot be read, the current play time is reported as the end.
                    return this.PlayTime;
                }
            }
        }

        /// <summary>
        /// 再生中の位置
        /// </summary>
        public long PlayPosition
        {
            get
            {
                if (!IsPlay)
                    return 0;

                try
                {
                    return this._player.GetPosition();
                }
                catch (GraphBase.GraphException)
                {
                    return 0;
                }
            }
            set
            {
                GraphBase.GraphException ex = null;

                if (!IsPlay)
                    throw new RokuonsanException("再生中ではありません。");

                try
                {
                    this._player.SetPosition(value);
                }
                catch (GraphBase.GraphException exi)
                {
                    ex = exi;
                    throw new RokuonsanException("再生位置の設定に失敗しました。", ex);
                }
            }
        }

        /// <summary>
        /// 再生位置のレートを取得、設定します。
        /// </summary>
        public double PlayPositionRate
        {
            get
            {
                // Position 250 with a maximum of 1000 gives 0.25. When nothing is playing the
                // maximum is 0, and the check returns 0 instead of dividing by zero.
                return this.PlayMaxPosition == 0 ? 0 : (double)this.PlayPosition / (double)this.PlayMaxPosition;
            }
            set
            {
                // 0.5 with a maximum of 1000 seeks to 500. When nothing is playing, the
                // PlayPosition setter throws RokuonsanException.
                this.PlayPosition = (long)(value * this.PlayMaxPosition);
            }
        }

        public long PlayMaxPosition
        {
            get
            {
                if (!IsPlay)
                    return 0;

                try
                {
                    return this._player.GetMaxPosition();
                }
                catch (GraphBase.GraphException)
                {
                    // Falling back to the current position makes PlayPositionRate come out as 1.0
                    // when the position is non-zero.
                    return PlayPosition;
                }
            }
        }

        public CurrentLyricsView LyricsView
        {
            get
            {
                return this._currentLyricsView;
            }
            private set
            {
                if (value != this._currentLyricsView)
                {
                    // The old view is disposed before being replaced, so Stop's null assignment
                    // also releases the lyrics view.
                    if (this._currentLyricsView != null)
                    {
                        this._currentLyricsView.Dispose();
                        this._currentLyricsView = null;
                    }

                    this._currentLyricsView = value;
                    this.CallPropertyChangedEvent("LyricsView");
                }
            }
        }

        public LyricsItem CurrentLyrics
        {
            get
            {
                if (this._currentLyricsView == null)
                    return null;

                return this._currentLyricsView.CurrentLyrics;
            }
        }

        public string PlayAudioTitle
        {
            get
            {
                return this._playAudioTitle;
            }
            private set
            {
                // Each tag setter notifies only when the text actually changes, so starting a file
                // with the same tags as the last one raises no per-tag events.
                if (this.PlayAudioTitle != value)
                {
                    this._playAudioTitle = value;
                    this.CallPropertyChangedEvent("PlayAudioTitle");
                }
            }
        }

        public string PlayAudioArtist
        {
            get
            {
                return this._playAudioArtist;
            }
            private set
            {
                if (this.PlayAudioArtist != value)
                {
                    this._playAudioArtist = value;
                    this.CallPropertyChangedEvent("PlayAudioArtist");
                }
            }
        }

        public string PlayAudioAlbum
        {
            get
            {
                return this._playAudioAlbum;
            }
            private set
            {
                if (this.PlayAudioAlbum != value)
                {
                    this._playAudioAlbum = value;
                    this.CallPropertyChangedEvent("PlayAudioAlbum");
                }
            }
        }

        public string PlayAudioGenre
        {
            get
            {
                return this._playAudioGenre;
            }
            private set
            {
                if (this.PlayAudioGenre != value)
                {
                    this._playAudioGenre = value;
                    this.CallPropertyChangedEvent("PlayAudioGenre");
                }
            }
        }

        public string PlayAudioTrack
        {
            get
            {
                return this._playAudioTrack;
            }
            private set
            {
                if (this.PlayAudioTrack != value)
                {
                    this._playAudioTrack = value;
                    this.CallPropertyChangedEvent("PlayAudioTrack");
                }
            }
        }

        public string PlayAudioYear
        {
            get
            {
                return this._playAudioYear;
            }
            private set
            {
                if (this.PlayAudioYear != value)
                {
                    this._playAudioYear = value;
                    this.CallPropertyChangedEvent("PlayAudioYear");
                }
            }
        }

        public string PlayAudioComment
        {
            get
            {
                return this._playAudioComment;
            }
            private set
            {
                if (this.PlayAudioComment != value)
                {
                    this._playAudioComment = value;
                    this.CallPropertyChangedEvent("PlayAudioComment");
                }
            }
        }

        public int MaxLogCount
        {
            get
            {
                return this._maxLogCount;
            }
            set
            {
                if (value != this.MaxLogCount)
                {
                    // Negative values are refused, and 0 leaves the history empty after each add.
                    // Lowering the limit does not trim the list now; the trim happens at the next
                    // AddPlayedFile.
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("MaxLogCount");

                    this._maxLogCount = value;
                    this.CallPropertyChangedEvent("MaxLogCount");
                }
            }
        }

        /// <summary>
        /// 再生したファイルのフルパスのリスト
        /// </summary>
        public List<string> PlayedFiles
        {
            get
            {
                // Returns the live list, not a copy, so changes made by callers alter the history
                // directly.
                return this._playedFiles;
            }
        }

        /// <summary>
        /// 再生モードのリスト
        /// </summary>
        public List<RokuonsanModelMediaFilePlayMode> MediaFilePlayModes
        {
            get
            {
                return this._mediaFilePlayModes;
            }
        }

        public string ShowExtensions
        {
            get
            {
                StringBuilder sb = null;
                RokuonsanModelMediaFilePlayMode mode = null;

                sb = new StringBuilder();

                foreach (RokuonsanModelMediaFilePlayMode mode_loopVariable in this.MediaFilePlayModes)
                {
                    mode = mode_loopVariable;
                    // Modes for "mp3" and "wav" give "*.mp3;*.wav;" with a trailing semicolon, and
                    // an empty mode list gives an empty string.
                    sb.Append(string.Format("*.{0};", mode.Extension));
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// 出力デバイス
        /// </summary>
        public string OutputDevice
        {
            get
            {
                return this._outputDevice;
            }
            set
            {
                string playingFile = null;
                if (this._outputDevice != value)
                {
                    this._outputDevice = value;
                    this.CallPropertyChangedEvent("OutputDevice");
                    // The current file is restarted on the new device with Default. No seek is
                    // made, so the old position is not restored, and a load failure throws without
                    // a retry. The restart also moves the file to the front of the history again.
                    if (this.IsPlay)
                    {
                        playingFile = this.PlayFile;
                        this.Stop();
                        this.Start(playingFile, PlayerStartType.Default);
                    }

                }
            }
        }

        /// <summary>
        /// リーダを構築できなかったら、次のファイルを再生するまでの時間(秒)
        /// </summary>
        public int ReadWaitSecond
        {
            get
            {
                return this._readWaitSecond;
            }
            set
            {
                if (value != this._readWaitSecond)
                {
                    // At least 1 second. Start waits this many seconds, times 1000 ms, before its
                    // single retry.
                    if (value < 1)
                        throw new ArgumentOutOfRangeException("value");

                    this._readWaitSecond = value;

                    this.CallPropertyChangedEvent("ReadWaitSecond");

                }
            }
        }

        /// <summary>
        /// 再生終了したファイルをログにとるかを取得または設定します。
        /// </summary>
        public bool NotLogCompletePlayedFile
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._notLogCompletePlayedFile;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (this._notLogCompletePlayedFile != value)
                {
                    this._notLogCompletePlayedFile = value;
                    this.CallPropertyChangedEvent("NotLogCompletePlayedFile");
                }
            }
        }

        #endregion

        #region イベント---------

        /// <summary>
        /// プレイヤーのイベント通知
        /// </summary>
        public event RokuonsanEventHandler RokuonsanEvent;

        #endregion

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="synchronizingObject">イベントの呼び出しを同期するオブジェクト</param>
        public RokuonsanPlayer(ISynchronizeInvoke synchronizingObject)
        {
            this._synchronizingObject = synchronizingObject;
            // Null is refused because Start hands this object to every Player and lyrics view.
            if (synchronizingObject == null)
                throw new ArgumentNullException("synchronizingObject");
        }

        /// <summary>
        /// リソースを解放します。
        /// </summary>
        private void dispose()
        {
            this.Stop();
        }

        /// <summary>
        /// 再生を開始します。
        /// </summary>
        public void Start()
        {
            if (this.IsPlay)
            {
                // Restarts the current file with Begin, so a load failure gets one retry. When
                // idle there is no file to restart, so nothing happens.
                this.Start(this.PlayFile, PlayerStartType.Begin);
            }
        }

        /// <summary>
        /// ファイルの再生を開始します。再生中なら止めてから開始します。
        /// </summary>
        /// <param name="path">再生するファイル</param>
        /// <param name="type">起動モード (Chase は録音中の位置から)</param>
        public void Start(string path, PlayerStartType type)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            // Stopping first means a later failure in this method leaves the player idle rather
            // than still playing the previous file.
            this.Stop();

            // 拡張子ごとの再生モード。External は関連付けられたプログラムで開く
            string extension = System.IO.Path.GetExtension(path).TrimStart('.');
            // "song.MP3" yields "MP3", which matches a mode whose extension is "mp3" because the
            // comparison ignores case. A file without an extension yields "", which only a mode
            // with an empty extension matches.
            RokuonsanModelMediaFilePlayMode mode = this.MediaFilePlayModes.Find(m => string.Equals(m.Extension, extension, StringComparison.OrdinalIgnoreCase));
            // Recorded before the External check and before the Player is built, so files opened
            // externally and files that then fail to load still enter the history.
            this.AddPlayedFile(path);
            if (mode != null && mode.PlayMode == RokuonsanPlayMode.External)
            {
                System.Diagnostics.Process.Start(path);
                return;
            }

            Player player;
            try
            {
                player = new Player(path, this.OutputDevice);
            }
            catch (GraphBase.GraphException)
            {
                // 録音を始めたばかりのファイルはまだ読めないことがあるので、待ってから一度だけやり直す
                if (type == PlayerStartType.Default)
                    throw;
                // Begin and Chase reach this point. The calling thread blocks for ReadWaitSecond
                // seconds, and a second failure in the retry propagates to the caller.
                System.Threading.Thread.Sleep(this.ReadWaitSecond * 1000);
                player = new Player(path, this.OutputDevice);
            }
            // Synchronizing object, volume, rate and event handler are all set before Start, so
            // playback begins with the current settings.
            player.SynchronizingObject = this._synchronizingObject;
            player.Volume = this.Volume;
            player.Rate = this.Rate;
            player.MediaEvent += new MediaEventHandler(this.Player_MediaEvent);
            if (type == PlayerStartType.Chase)
            {
                // Chase seeks to the end of what the file currently holds.
                player.SetPosition(player.GetMaxPosition());
            }
            player.Start();
            // Assigned only once Start has succeeded, so IsPlay stays false if starting throws.
            this._player = player;

            try
            {
                // A LyricsException leaves LyricsView null, as Stop left it, and playback
                // continues without lyrics.
                CurrentLyricsView view = new CurrentLyricsView(path);
                view.SynchronizingObject = this._synchronizingObject;
                // The view reads its position from PlayTime, and each lyric change is raised here
                // as a CurrentLyrics notification.
                view.GetCurrentPosition += this.CurrentLyricsView_GetCurrentPosition;
                view.CurrentLyricsChanged += this.CurrentLyricsView_CurrentLyricsChanged;
                view.TimerUpdate = true;
                this.LyricsView = view;
            }
            catch (LyricsException) { }

            // 再生するファイルのタグ
            AudioTag tag = AudioTag.Read(path);
            // Tags replace those of the previous file; Stop has already reset them to null.
            this.PlayAudioTitle = tag.Title;
            this.PlayAudioArtist = tag.Artist;
            this.PlayAudioAlbum = tag.Album;
            this.PlayAudioGenre = tag.Genre;
            this.PlayAudioTrack = tag.Track;
            this.PlayAudioYear = tag.Year;
            this.PlayAudioComment = tag.Comments;

            // A null property name tells listeners that every property may have changed, covering
            // IsPlay, PlayFile and the position values.
            this.CallPropertyChangedEvent();
        }

        /// <summary>
        /// 再生履歴の先頭にファイルを加えます。
        /// </summary>
        private void AddPlayedFile(string path)
        {
            // With MaxLogCount 3 and [a, b, c], adding b gives [b, a, c]. Adding d then gives [d,
            // b, a, c], which is trimmed to [d, b, a]. Duplicates are found by exact string match.
            this._playedFiles.Remove(path);
            this._playedFiles.Insert(0, path);
            while (this._playedFiles.Count > this.MaxLogCount)
                this._playedFiles.RemoveAt(this._playedFiles.Count - 1);
        }

        /// <summary>
        /// 再生を停止します。再生中でない場合は何もしません。
        /// </summary>
        public void Stop()
        {
            if (!this.IsPlay)
                return;

            // The player is taken out of the field first, so IsPlay is already false while it is
            // being disposed and for the notifications below.
            Player player = this._player;
            this._player = null;

            // The handler is removed before disposal, so events the player raises while shutting
            // down do not reach Player_MediaEvent.
            player.MediaEvent -= new MediaEventHandler(this.Player_MediaEvent);
            using (player) ;

            // Setting null disposes the current lyrics view through the LyricsView setter.
            this.LyricsView = null;
            this.PlayAudioTitle = null;
            this.PlayAudioArtist = null;
            this.PlayAudioAlbum = null;
            this.PlayAudioGenre = null;
            this.PlayAudioTrack = null;
            this.PlayAudioYear = null;
            this.PlayAudioComment = null;

            // IsPlay, PlayFile, the times and positions all changed together.
            this.CallPropertyChangedEvent();
        }

        /// <summary>
        /// 再生の一時停止/再開を切り替えます。
        /// </summary>
        public void Pause()
        {
            if (this.IsPlay)
            {
                // Reading and writing IsPause can both throw RokuonsanException if the player
                // fails.
                this.IsPause = !this.IsPause;
            }
        }

        #region プライベートメソッド------------

        private void Player_MediaEvent(MediaEventArgs e)
        {
            switch (e.Code)
            {
                case ((int)MediaEventExCodes.EC_COMPLETE):
                    // PlayFile must be read before Stop, because Stop clears _player and PlayFile
                    // then returns null.
                    if (this.NotLogCompletePlayedFile)
                        this._playedFiles.Remove(this.PlayFile);
                    this.Stop();
                    break;
                case ((int)MediaEventExCodes.EC_ERRORABORT):
                    // An aborted graph is reported as GraphError with the event's first parameter.
                    // Playback is not stopped here, and any other event code is ignored.
                    this.OnRokuonsanEvent(RokuonsanEventType.GraphError, e.Param1);
                    break;
            }
        }

        private void CurrentLyricsView_CurrentLyricsChanged(object sender, EventArgs e)
        {
            this.CallPropertyChangedEvent("CurrentLyrics");
        }

        private TimeSpan CurrentLyricsView_GetCurrentPosition()
        {
            try
            {
                // Duration gives the absolute value, so a negative play time is passed to the
                // lyrics view as positive.
                return this.PlayTime.Duration();
            }
            catch (RokuonsanException)
            {
                return TimeSpan.Zero;
            }
        }

        private void OnRokuonsanEvent(RokuonsanEventType type, object data)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a call through null.
            RokuonsanEventHandler handler = this.RokuonsanEvent;
            if (handler != null)
            {
                handler(this, new RokuonsanEventArgs(type, data));
            }
        }

        private void OnRokuonsanEvent(RokuonsanEventType type)
        {
            this.OnRokuonsanEvent(type, null);
        }

        #endregion

        #region パブリック列挙型-----------

        /// <summary>
        /// 起動モードの列挙型
        /// </summary>
        public enum PlayerStartType
        {
            /// <summary>
            /// 規定の起動モード
            /// </summary>
            Default = 0,
            /// <summary>
            /// 再生を同期させる
            /// </summary>
            Chase = 2,
            /// <summary>
            /// ファイルを再起動
            /// </summary>
            Begin = 1
        }

        #endregion

        #region IPreviewTarget メンバ

        public virtual void StopPreview()
        {
            this.Stop();
        }

        #endregion

        #region INotifyPropertyChanged メンバ

        public virtual event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region メソッド-----

        protected void CallPropertyChangedEvent(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        protected void CallPropertyChangedEvent()
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // A null name signals that all properties changed; both Start and Stop use this
                // form.
                handler(this, new PropertyChangedEventArgs(null));
            }
        }

        #endregion

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing is touched; only the true path stops playback.
            if (disposing)
            {
                this.dispose();
            }

        }

        #region IDisposable Support
        public void Dispose()
        {
            // Disposal stops playback, which disposes the Player and the lyrics view.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
