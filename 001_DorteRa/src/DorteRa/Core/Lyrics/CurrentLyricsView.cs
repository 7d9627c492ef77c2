/*
 * Tracks which lyric line, and which sub-line inside it, matches a playback position, and raises
 * change events as that position moves. The position comes either from callers setting
 * PlayPosition or from an optional thread-pool timer that polls the GetCurrentPosition event.
 * Setting PlayPosition recomputes the current items through UpdateCurrentLyrics, whose private
 * setters raise CurrentLyricsChanged and CurrentSubLyricsChanged. When SynchronizingObject is set,
 * events are routed through it. State changes happen under _syncObject, and nested locks on the
 * same thread succeed because Monitor locks are reentrant.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace DorteRa.Core.Lyrics
{
    public class CurrentLyricsView : IDisposable
    {
        /// <summary>
        /// Signature of the GetCurrentPosition callback that the timer polls for the player's
        /// current position.
        /// </summary>
        public delegate TimeSpan GetCurrentPositionHandler();

        /// <summary>
        /// Source of Items, Tags and LyricsFileName; created once in the constructor.
        /// </summary>
        private LyricsReader _reader;
        private LyricsItem _currentLyrics = null;
        private SubLyricsItem _currentSubLyrics = null;
        private TimeSpan _playPosition = TimeSpan.Zero;
        private ISynchronizeInvoke _synchronizingObject = null;
        private int _timerInterval = 1000;

        private Timer _timer = null;
        /// <summary>
        /// Guards the current items, the position, the synchronizing object and the timer. The
        /// setters, UpdateCurrentLyrics and TimerStop all lock it, often while already holding it.
        /// </summary>
        private object _syncObject = new object();

        /// <summary>
        /// 現在の歌詞を取得する
        /// </summary>
        public LyricsItem CurrentLyrics
        {
            get { return _currentLyrics; }
            private set
            {
                lock (_syncObject)
                {
                    // This is a reference comparison, so the event fires only when a different
                    // item object becomes current, including a change to or from null.
                    if (_currentLyrics != value)
                    {
                        _currentLyrics = value;

                        // currentLyricsChangedイベントの呼び出し
                        try
                        {
                            // With a synchronizing object, the handler is queued asynchronously on
                            // that object's thread and may run after the lock is released.
                            // Otherwise it runs on the calling thread while the lock is still
                            // held. Any exception from the call is swallowed.
                            if (SynchronizingObject != null)
                                SynchronizingObject.BeginInvoke(CurrentLyricsChanged, new object[] { this, new EventArgs() });
                            else
                                CurrentLyricsChanged(this, new EventArgs());
                        }
                        catch { /** 無視 **/ }
                    }
                }
            }
        }

        /// <summary>
        /// 現在のサブ歌詞を取得する
        /// </summary>
        public SubLyricsItem CurrentSubLyrics
        {
            get { return _currentSubLyrics; }
            private set
            {
                lock (_syncObject)
                {
                    if (_currentSubLyrics != value)
                    {
                        _currentSubLyrics = value;

                        // currentSubLyricsChangedイベントの呼び出し
                        try
                        {
                            if (SynchronizingObject != null)
                                SynchronizingObject.BeginInvoke(CurrentSubLyricsChanged, new object[] { this, new EventArgs() });
                            else
                                CurrentSubLyricsChanged(this, new EventArgs());
                        }
                        catch { /** 無視 **/ }
                    }
                }
            }
        }

        /// <summary>
        /// 現在の再生位置を取得/設定する
        /// </summary>
        public TimeSpan PlayPosition
        {
            get { return _playPosition; }
            set
            {
                lock (_syncObject)
                {
                    // Equal values are ignored, so a poll that returns an unchanged position
                    // raises no events.
                    if (value != PlayPosition)
                    {
                        _playPosition = value;
                        // The current items are recalculated before PlayPositionChanged is raised,
                        // so handlers of that event already see the matching lyrics.
                        UpdateCurrentLyrics();

                        // playPositionChangedイベントの呼び出し
                        try
                        {
                            if (SynchronizingObject != null)
                                SynchronizingObject.BeginInvoke(PlayPositionChanged, new object[] { this, new EventArgs() });
                            else
                                PlayPositionChanged(this, new EventArgs());
                        }
                        catch { /** 無視 **/ }
                    }
                }
            }
        }

        /// <summary>
        /// イベント呼び出しに使う同期オブジェクトを取得/設定する
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return _synchronizingObject; }
            set
            {
                lock (_syncObject)
                {
                    _synchronizingObject = value;
                }
            }
        }

        /// <summary>
        /// 自動更新を行うinterval間隔を取得/設定する（ms）
        /// </summary>
        public int TimerInterval
        {
            get { return _timerInterval; }
            set
            {
                if (TimerInterval != value)
                {
                    // Zero is accepted; negative values throw.
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("TimerInterval");

                    _timerInterval = value;

                    lock (_syncObject)
                    {
                        // A running timer is restarted with due time zero, so one callback fires
                        // immediately and later ones follow at the new period.
                        if (_timer != null)
                            _timer.Change(0, TimerInterval);
                    }
                }
            }
        }

        /// <summary>
        /// 自動更新を行うかを取得/設定する
        /// </summary>
        public bool TimerUpdate
        {
            get { return !(_timer == null); }
            set
            {
                lock (_syncObject)
                {
                    if (TimerUpdate != value)
                    {
                        // The timer starts with due time zero, so the first poll runs at once and
                        // then every TimerInterval milliseconds on a thread-pool thread.
                        if (value)
                            _timer = new Timer(new TimerCallback(TimerCallback), null, 0, TimerInterval);
                        else
                            TimerStop();
                    }
                }
            }
        }

        public LyricsCollection Items
        {
            get { return _reader.Items; }
        }

        public LyricsTagCollection Tags
        {
            get { return _reader.Tags; }
        }

        public string LyricsFileName
        {
            get { return _reader.LyricsFileName; }
        }

        public event EventHandler CurrentLyricsChanged;
        public event EventHandler CurrentSubLyricsChanged;
        public event EventHandler PlayPositionChanged;

        public event GetCurrentPositionHandler GetCurrentPosition;

        #region <<< コンストラクタ >>>

        public CurrentLyricsView(string fileName)
            : this(fileName, TimeSpan.Zero, true)
        {
        }

        public CurrentLyricsView(string fileName, TimeSpan playPosition)
            : this(fileName, playPosition, true)
        {
        }

        public CurrentLyricsView(string fileName, bool searchLyricsFile)
            : this(fileName, TimeSpan.Zero, searchLyricsFile)
        {
        }

        /// <summary>
        /// Sets the start position without raising PlayPositionChanged and computes the initial
        /// current items before any handler can be attached. searchLyricsFile is passed to
        /// LyricsReader unchanged.
        /// </summary>
        public CurrentLyricsView(string fileName, TimeSpan playPosition, bool searchLyricsFile)
        {
            if (playPosition.TotalMilliseconds < 0)
                throw new ArgumentOutOfRangeException("playPosition");

            this._playPosition = playPosition;

            this._reader = new LyricsReader(fileName, searchLyricsFile);

            UpdateCurrentLyrics();
        }

        #endregion

        #region <<< Dispose >>>

        public void Dispose()
        {
            TimerStop();
        }

        #endregion

        #region <<< 更新 >>>

        /// <summary>
        /// 再生位置により、CurrentSubLyric and CurrentLyricsを更新する
        /// </summary>
        public void UpdateCurrentLyrics()
        {
            lock (_syncObject)
            {
                // ほかのイベントハンドラが呼ばれることがあるので、lock中に全部やる

                // 変更
                LyricsItem newLyrics = null;
                // Takes the last item whose Begin is at or before the position and stops at the
                // first later one, so Items must be in ascending Begin order. With items at 0s,
                // 10s and 20s and a position of 15s, the loop keeps the 10s item and stops at 20s.
                // Before 0s the result is null.
                foreach (LyricsItem LyricsItem in Items)
                {
                    if (LyricsItem.Begin > PlayPosition)
                        break;

                    newLyrics = LyricsItem;
                }

                CurrentLyrics = newLyrics;

                // Sub-lines are searched only inside the current line, with the same last-started
                // rule.
                if (CurrentLyrics != null)
                {
                    // 見つからないときはnullを入れておく
                    SubLyricsItem newSubLyrics = null;

                    // SubLyricsを探す
                    foreach (SubLyricsItem SubLyricsItem in CurrentLyrics.SubLyrics)
                    {
                        if (SubLyricsItem.Begin > PlayPosition)
                            break;

                        // 現在位置を最新のものに更新
                        newSubLyrics = SubLyricsItem;
                    }

                    CurrentSubLyrics = newSubLyrics;
                }
            }
        }

        #endregion

        #region <<< タイマ >>>

        /// <summary>
        /// Disposes the timer and clears the field, which also makes TimerUpdate read false; with
        /// no timer it does nothing.
        /// </summary>
        private void TimerStop()
        {
            lock (_syncObject)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private void TimerCallback(object state)
        {
            // Starts from the last known position, so a failed or missing callback leaves
            // PlayPosition unchanged and raises nothing.
            TimeSpan current = PlayPosition;
            try
            {
                // Invoke is synchronous, so the callback runs on the synchronizing object's thread
                // and its TimeSpan result comes back to this timer thread.
                if (SynchronizingObject != null)
                    current = (TimeSpan)SynchronizingObject.Invoke(GetCurrentPosition, new object[] { });
                else
                    current = GetCurrentPosition();
            }
            catch { /* 無視 */ }

            // Runs on the timer thread; the setter takes the lock and raises the change events
            // from here.
            PlayPosition = current;
        }

        #endregion
    }
}
