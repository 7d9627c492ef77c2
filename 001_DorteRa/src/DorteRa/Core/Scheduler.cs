/*
 * Drives one timer through three staged notifications for the earliest waiting item in Items,
 * which is kept sorted by Next. The timer first fires at Next minus Margin plus SuspendMargin for
 * SuspendMarginSchedule. It then fires at Next minus Margin for MarginSchedule, and at Next for
 * Schedule, unless the item reports success at an earlier stage. A finished stage sets Last to
 * Next, recomputes every item's Next and duplicate flags, and picks again. Edits to Items, Enabled
 * and the margins reuse the same path.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;


namespace DorteRa.Core
{
	/// <summary>スケジューラです。</summary>
	public class Scheduler<T> : IDisposable
		where T : SchedulerItem
	{
		/// <summary>
		/// The only live timer, or null when nothing is pending. Its State holds the awaited item
		/// and its Date holds the firing time.
		/// </summary>
		private SuspendableTimer _timer = null;


		/// <summary>スケジューラのアイテムの一覧。</summary>
		public SchedulerItemCollection Items{get; private set;}

		/// <summary><see cref="Schedule"/>などを呼び出すのに使用するオブジェクトを取得または設定します。</summary>
		public ISynchronizeInvoke SynchronizingObject
		{
			get {return _synchronizingObject;}
			set
			{
				if(_synchronizingObject != value){
					_synchronizingObject = value;
					if(_timer != null){
						// New timers copy this in SetTimer, and the live timer is updated here.
						_timer.SynchronizingObject = _synchronizingObject;
					}
				}
			}
		}
		private ISynchronizeInvoke _synchronizingObject = null;


		#region Property: SuspendMargin
		private TimeSpan _suspendMargin = new TimeSpan(0, 0, 10);

		/// <summary><see cref="SuspendMarginSchedule"/>発生までの時間を取得または設定します。</summary>
		public TimeSpan SuspendMargin
		{
			get {return _suspendMargin;}
			set
			{
				// Negative margins throw, while zero makes this stage fire together with the next
				// one.
				if(value.TotalMilliseconds < 0){
					throw new ArgumentOutOfRangeException("SuspendMargin");
				}

				if(_suspendMargin != value){
					_suspendMargin = value;
					// Re-arms the timer from the current Next values without recomputing them.
					OnUpdateTimer();
					if(SuspendMarginChanged != null){
						SuspendMarginChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary><see cref="SuspendMargin"/>が変更された時に発生します。</summary>
		public event EventHandler SuspendMarginChanged;
		#endregion

		#region Property: Margin
		private TimeSpan _margin = new TimeSpan(0, 0, 10);

		/// <summary><see cref="MarginSchedule"/>発生までの時間を取得または設定します。</summary>
		public TimeSpan Margin
		{
			get {return _margin;}
			set
			{
				if(value.TotalMilliseconds < 0){
					throw new ArgumentOutOfRangeException("Margin");
				}

				if(_margin != value){
					_margin = value;
					OnUpdateTimer();
					if(MarginChanged != null){
						MarginChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary><see cref="Margin"/>が変更された時に発生します。</summary>
		public event EventHandler MarginChanged;
		#endregion

		#region Property: Enabled
		private bool _enabled = false;

		/// <summary>スケジューラーが有効かどうかを取得または設定します。</summary>
		public bool Enabled
		{
			get {return _enabled;}
			set
			{
				if(value != _enabled){
					_enabled = value;
					// Passing true recomputes all Next values and duplicate flags first, and
					// disabling ends in DeleteTimer.
					OnUpdateTimer(true);
					if(EnabledChanged != null){
						EnabledChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary><see cref="Enabled"/>が変更された時に発生します。</summary>
		public event EventHandler EnabledChanged;
		#endregion

		/// <summary>次回発生予定時間を取得します。</summary>
		public DateTime? Next
		{
			get
			{
				if(_timer != null){
					// This is the firing time, which is the item's Next minus the current stage's
					// margin.
					return _timer.Date;
				}else{
					return null;
				}
			}
		}

		/// <summary>タイマーが動作中ならtrue。</summary>
		public bool IsTimer
		{
			get {return _timer != null;}
		}

		#region Property: CurrentSchedulerItem
		/// <summary>現在のスケジュールアイテムを取得します。</summary>
		public T CurrentSchedulerItem
		{
			get
			{
				return IsTimer ? (T)_timer.State : null;
			}
		}

		/// <summary><see cref="CurrentSchedulerItem"/>が変更された時に発生します。</summary>
		public event EventHandler CurrentSchedulerItemChanged;
		#endregion

		#region Event: Duplicate
		/// <summary>複数の<see cref="SchedulerItem"/>が同じ次回予定日を持ったときに発生します。</summary>
		public event DuplicateEventHandler<T> Duplicate;
		#endregion

		/// <summary>コンストラクタ。</summary>
		public Scheduler()
		{
			Items = new SchedulerItemCollection();
			Items.ListChangedExSorted += new ListChangedExEventHandler<T>(Items_ListChangedExSorted);
		}

		/// <summary>破棄。</summary>
		public void Dispose()
		{
			// Items are cleared before the timer is disposed.
			Items.Clear();
			DeleteTimer();
		}

		/// <summary>
		/// 複数の<see cref="SchedulerItem"/>が同じ次回予定日を持つかどうかを更新します。
		/// </summary>
		protected virtual void UpdateDuplicate()
		{
			Dictionary<T, List<T>> duplicateList = new Dictionary<T, List<T>>();

			// Each waiting item is checked only against the items before it, so the first holder
			// of a time stays unflagged. With A, B and C all at 21:00, the list holds A→[B, C] and
			// B→[C], and only B and C are flagged.
			foreach(T scheduler in Items){
				bool dupe = false;

				if(scheduler.Waiting){
					DateTime d1 = scheduler.Next;

					foreach(T target in Items){
						if(scheduler == target){
							break;
						}

						if(target.Waiting){
							DateTime d2 = target.Next;

							if(d2 == d1){
								dupe = true;

								List<T> list;

								if(!duplicateList.TryGetValue(target, out list)){
									duplicateList[target] = list = new List<T>();
								}

								list.Add(scheduler);
							}
						}
					}
				}

				scheduler.Duplicate = dupe;
			}

			OnDuplicate(duplicateList);
		}

		/// <summary><see cref="Duplicate"/>を発生させます。</summary>
		protected void OnDuplicate(Dictionary<T, List<T>> duplicateList)
		{
			if(Duplicate != null){
				Duplicate(this, new DuplicateEventArgs<T>(duplicateList));
			}
		}

		/// <summary>タイマーを作成します。</summary>
		protected void SetTimer(T item, TimeSpan margin, TimerCallback callback)
		{
			// With Next at 21:00:00 and both margins at 10 seconds, the stages fire at 20:59:40,
			// 20:59:50 and 21:00:00.
			DateTime date = item.Next;
			DateTime next = date.Add(-margin);

			if(_timer != null){
				// A timer already due at that moment is kept and only its item is swapped, so
				// NextChanged is not raised.
				if(_timer.Date == next){
					if(CurrentSchedulerItem != item){
						_timer.State = item;
						if(CurrentSchedulerItemChanged != null){
							CurrentSchedulerItemChanged(this, new EventArgs());
						}
					}

					return;
				}
			}
			
			DeleteTimer();


			SuspendableTimer timer = new SuspendableTimer(next);

			timer.SynchronizingObject = SynchronizingObject;
			timer.State = item;

			_timer = timer;
			_timer.Start(callback);


			if(CurrentSchedulerItemChanged != null){
				CurrentSchedulerItemChanged(this, new EventArgs());
			}
			if(NextChanged != null){
				NextChanged(this, new EventArgs());
			}
		}

		/// <summary>タイマーを削除します。</summary>
		protected void DeleteTimer()
		{
			if(_timer != null){
				_timer.Dispose();
				_timer = null;

				if(CurrentSchedulerItemChanged != null){
					CurrentSchedulerItemChanged(this, new EventArgs());
				}
				if(NextChanged != null){
					NextChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>次回予定日を取得します。</summary>
		protected T GetNextSchedule()
		{
			// Items is sorted ascending on Next, so the first waiting item is the earliest one;
			// the result is null when no item is waiting.
			T item = null;

			foreach(var i in Items){
				if(i.Waiting){
					item = i;
					break;
				}
			}

			return item;
		}

		/// <summary>タイマーを更新します。</summary>
		protected void OnUpdateTimer(bool updateNext)
		{
			if(updateNext){
				// UpdateNext changes Next, which is the key Items is sorted on, so the loop walks
				// ToList rather than Items.
				foreach(var i in Items.ToList()){
					i.UpdateNext();
				}

				UpdateDuplicate();
			}

			OnUpdateTimer();
		}
		/// <summary>タイマーを更新します。</summary>
		protected void OnUpdateTimer(T item)
		{
			if(item == null){
				throw new ArgumentNullException("item");
			}

			item.UpdateNext();
			UpdateDuplicate();
			OnUpdateTimer();
		}
		/// <summary>タイマーを更新します。</summary>
		protected void OnUpdateTimer()
		{
			T item = GetNextSchedule();

			// Arms the timer for the first stage; a disabled scheduler or no waiting item leaves
			// no timer.
			if(Enabled && item != null){
				SetTimer(item, Margin + SuspendMargin, TimerCallback_SuspendMargin);
			}else{
				DeleteTimer();
			}
		}

		/// <summary><see cref="SuspendMarginSchedule"/>を発生させます。</summary>
		protected void TimerCallback_SuspendMargin(object state)
		{
			// Because the fired timer is disposed first, CurrentSchedulerItem and Next read null
			// while the handlers run.
			DeleteTimer();

			T item = (T)state;

			SchedulerMarginEventArgs<T> eventArgs = new SchedulerMarginEventArgs<T>(item);
			if(SuspendMarginSchedule != null){
				SuspendMarginSchedule(this, eventArgs);
			}

			// True from the item's handlers, which start from the scheduler handlers' Success,
			// marks this occurrence done: Last becomes Next, Waiting turns false and the later
			// stages are skipped. False arms MarginSchedule at Next minus Margin.
			if(item.OnSuspendMarginSchedule(eventArgs.Success)){
				item.Last = item.Next;
				OnUpdateTimer(true);
			}else{
				SetTimer(item, Margin, TimerCallback_MarginSchedule);
			}
		}

		/// <summary><see cref="MarginSchedule"/>を発生させます。</summary>
		protected void TimerCallback_MarginSchedule(object state)
		{
			DeleteTimer();

			T item = (T)state;

			SchedulerMarginEventArgs<T> eventArgs = new SchedulerMarginEventArgs<T>(item);
			if(MarginSchedule != null){
				MarginSchedule(this, eventArgs);
			}

			// The same rule applies here: true ends the occurrence without Schedule, and false
			// arms the final timer at Next itself.
			if(item.OnMarginSchedule(eventArgs.Success)){
				item.Last = item.Next;
				OnUpdateTimer(true);
			}else{
				SetTimer(item, new TimeSpan(0), TimerCallback_Schedule);
			}
		}

		/// <summary><see cref="Schedule"/>を発生させます。</summary>
		protected void TimerCallback_Schedule(object state)
		{
			DeleteTimer();

			T item = (T)state;

			SchedulerEventArgs<T> eventArgs = new SchedulerEventArgs<T>(item);
			if(Schedule != null){
				Schedule(this, eventArgs);
			}


			// The occurrence is always marked done here, so UpdateNext then moves a weekly item
			// past this time.
			item.OnSchedule();
			item.Last = item.Next;

			OnUpdateTimer(true);
		}



		/// <summary><see cref="Next"/>が変更された時に発生します。</summary>
		public event EventHandler NextChanged;


		#region Event: SuspendMarginSchedule
		/// <summary>予定時刻よりもマージンの分だけ早く発生します。</summary>
		/// <remarks><see cref="Schedule"/>のマージンを変更して実行されます。</remarks>
		public event SchedulerMarginEventHandler<T> SuspendMarginSchedule;
		#endregion

		#region Event: MarginSchedule
		/// <summary>予定時刻よりもマージンの分だけ早く発生します。</summary>
		/// <remarks><see cref="Schedule"/>のマージンを変更して実行されます。</remarks>
		public event SchedulerMarginEventHandler<T> MarginSchedule;
		#endregion

		#region Event: Schedule
		/// <summary>予定時刻に発生します。</summary>
		public event SchedulerEventHandler<T> Schedule;
		#endregion

		#region Items_ListChangedExSorted
		/// <summary><see cref="Items"/>のイベントハンドラ。</summary>
		protected void Items_ListChangedExSorted(object sender, ListChangedExEventArgs<T> e)
		{
			switch(e.ListChangedType){
				case ListChangedType.ItemAdded:
					OnUpdateTimer(e.Item);
					break;
				case ListChangedType.ItemChanged:
					// Only changes to Enable, Date, Week or Begin, or a change with no property
					// named, recompute the item. Changes to Next, Last, Waiting and Duplicate,
					// which the scheduler itself causes, are ignored.
					if(e.PropertyDescriptor == null ||
						e.PropertyDescriptor.Name == "Enable" ||
						e.PropertyDescriptor.Name == "Date" || e.PropertyDescriptor.Name == "Week" ||
						e.PropertyDescriptor.Name == "Begin"){
						OnUpdateTimer(e.Item);
					}
					break;
				case ListChangedType.ItemDeleted:
					// Removing the awaited item forces a reselection; removing any other item only
					// affects the duplicate flags.
					if(e.Item == CurrentSchedulerItem){
						OnUpdateTimer();
					}else{
						UpdateDuplicate();
					}
					break;
				case ListChangedType.Reset:
					// A reset that leaves items in the list keeps the current timer.
					if(Items.Count == 0){
						DeleteTimer();
					}
					break;
			}
		}
		#endregion


		#region Class: SchedulerItemCollection
		/// <summary><see cref="SchedulerItem"/>の一覧です。</summary>
		public class SchedulerItemCollection : SortableBindingList<T>
		{
			public SchedulerItemCollection() : base(false, false)
			{
				// GetNextSchedule relies on this ascending sort by Next.
				ApplySort("Next", ListSortDirection.Ascending);
				LockSort = true;
			}
		}
		#endregion
	}
}
