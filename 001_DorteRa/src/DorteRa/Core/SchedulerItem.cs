/*
 * Defines the schedule entry that the scheduler drives, and the success-flag arguments passed by
 * its staged events. An item is weekly when Week has any flag, otherwise it runs once on Date;
 * either way it runs at the Begin time of day. UpdateNext turns these settings and Last into Next,
 * and Waiting combines Enable, Next, Last and the current time. Setters raise PropertyChanged only
 * on a real change, and also raise Waiting when it can change. The length variant adds a duration,
 * plus a scheduler override that counts overlapping spans rather than equal start times as
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;


namespace DorteRa.Core
{
	#region Class: SchedulerItemEventArgs
	/// <summary><see cref="DorteRa.Core.Scheduler"/>のイベントの引数です。</summary>
	public class SchedulerItemEventArgs : EventArgs
	{
		/// <summary>成功・失敗を取得・設定します。</summary>
		public bool Success {get; set;}
		/// <summary>コンストラクタ。</summary>
		public SchedulerItemEventArgs(bool success)
		{
			Success = success;
		}
	}
	#endregion

	#region Delegate: SchedulerItemEventHandler
	/// <summary>
	/// <see cref="DorteRa.Core.Scheduler"/>のイベントを処理するメソッドを表します。
	/// </summary>
	public delegate void SchedulerItemEventHandler(object sender, SchedulerItemEventArgs e);
	#endregion


	#region Class: SchedulerItem
	/// <summary>日時アイテムです。</summary>
	public class SchedulerItem : INotifyPropertyChanged
	{
		#region Property: Enable
		private bool _enable = true;

		/// <summary>有効かどうかを取得または設定します。</summary>
		public bool Enable
		{
			get {return _enable;}
			set
			{
				if(value != _enable){
					_enable = value;
					// Enable feeds Waiting, so both names are raised.
					OnPropertyChanged("Enable");
					OnPropertyChanged("Waiting");
				}
			}
		}
		#endregion

		#region Property: Begin
		private TimeSpan _begin;

		/// <summary>予定時刻を取得または設定します。</summary>
		/// <remarks>日数がある場合は切り捨てられます。</remarks>
		[XmlIgnore]
		public TimeSpan Begin
		{
			get {return _begin;}
			set
			{
				if(value.TotalMilliseconds < 0){
					throw new ArgumentOutOfRangeException("Begin");
				}
			
				// Negative spans throw; otherwise only the hour, minute and second parts are kept,
				// so 1.02:30:15.5 becomes 02:30:15.
				value = new TimeSpan(value.Hours, value.Minutes, value.Seconds);

				if(value != _begin){
					_begin = value;
					OnPropertyChanged("Begin");
				}
			}
		}
		/// <summary>
		/// シリアライズ用。
		/// 予定時刻の<see cref="TimeSpan.Ticks"/>を取得または設定します。
		/// </summary>
		public long Begin_Ticks
		{
			// Begin is excluded from XML, so this tick count is what gets serialized, and setting
			// it runs Begin's check and truncation.
			get {return Begin.Ticks;}
			set {Begin = TimeSpan.FromTicks(value);}
		}
		#endregion

		#region Property: Week
		private DayOfWeekFlag _week;

		/// <summary>リピートの曜日を取得または設定します。</summary>
		public DayOfWeekFlag Week
		{
			get {return _week;}
			set
			{
				if(value != _week){
					_week = value;
					OnPropertyChanged("Week");
				}
			}
		}
		#endregion

		#region Property: Date
		private DateTime _date;

		/// <summary>投げる日を取得または設定します。</summary>
		/// <remarks>時間が含まれる場合は切り捨てられます。時間を含めたい場合は<see cref="Begin"/>をご利用下さい。</remarks>
		public DateTime Date
		{
			get {return _date;}
			set
			{
				// Only the calendar day is kept, and the time part belongs in Begin.
				value = value.Date;

				if(value != _date){
					_date = value.Date;
					OnPropertyChanged("Date");
				}
			}
		}
		#endregion

		#region Property: Last
		private DateTime _last = DateTime.MinValue;

		/// <summary>最後に実行した日時を取得または設定します。</summary>
		public DateTime Last
		{
			get {return _last;}
			set
			{
				if(value != _last){
					_last = value;
					OnPropertyChanged("Last");
					OnPropertyChanged("Waiting");
				}
			}
		}
		#endregion

		#region Property: Next
		/// <summary>
		/// Next stays at MinValue until UpdateNext runs, so a new item is not Waiting before the
		/// scheduler computes it.
		/// </summary>
		private DateTime _next = DateTime.MinValue;

		/// <summary>次に投げる日時を取得します。</summary>
		[XmlIgnore]
		public DateTime Next
		{
			get {return _next;}
			private set
			{
				if(value != _next){
					_next = value;
					OnPropertyChanged("Next");
					OnPropertyChanged("Waiting");
				}
			}
		}

		/// <summary>実行を待機しているならtrue。</summary>
		public bool Waiting
		{
			// Waiting is read on demand from DateTime.Now, so it turns false once Next passes
			// without PropertyChanged being raised. The Next != Last check excludes an occurrence
			// already handled.
			get {return Enable && Next > DateTime.Now && Next != Last;}
		}
		#endregion

		#region Property: Duplicate
		private bool _duplicate;

		/// <summary>別のアイテムと日時が重複しているかどうかを取得します。</summary>
		[XmlIgnore]
		public bool Duplicate
		{
			get {return _duplicate;}
			internal set
			{
				if(value != _duplicate){
					_duplicate = value;
					OnPropertyChanged("Duplicate");
				}
			}
		}
		#endregion


		#region コンストラクタ
		/// <summary>コンストラクタ。</summary>
		public SchedulerItem()
		{
		}
		/// <param name="begin"><see cref="Begin"/>。</param>
		/// <param name="week"><see cref="Week"/>。</param>
		/// <summary>コンストラクタ。</summary>
		public SchedulerItem(TimeSpan begin, DayOfWeekFlag week)
		{
			// Values are set through the properties, so Begin's check and truncation apply.
			Begin = begin;
			Week = week;
		}
		/// <param name="begin"><see cref="Begin"/>。</param>
		/// <param name="date"><see cref="Date"/>。</param>
		/// <summary>コンストラクタ。</summary>
		public SchedulerItem(TimeSpan begin, DateTime date)
		{
			Begin = begin;
			Date = date;
		}
		#endregion


		#region Event: SuspendMarginSchedule
		internal bool OnSuspendMarginSchedule(bool success)
		{
			// With no handlers, the scheduler's value passes through unchanged. Otherwise every
			// handler sees the same arguments object, so the last one to set Success decides the
			// result.
			if(SuspendMarginSchedule != null){
				SchedulerItemEventArgs e = new SchedulerItemEventArgs(success);

				SuspendMarginSchedule(this, e);
				return e.Success;
			}

			return success;
		}

		/// <summary>予定時刻よりもアイテムにあるマージンの分だけ早く発生します</summary>
		/// <remarks>
		/// <see cref="DorteRa.Core.Scheduler.SuspendMarginSchedule"/>が発生したとき、
		/// <see cref="MarginSchedule"/>が発生するまでの予備時間をアイテムの設定より大きく
		/// または等しくすることで発生のキャンセルができます。
		/// <see cref="MarginSchedule"/>が発生した時は常に<see cref="Schedule"/>が発生します。
		/// </remarks>
		public event SchedulerItemEventHandler SuspendMarginSchedule;
		#endregion

		#region Event: MarginSchedule
		internal bool OnMarginSchedule(bool success)
		{
			// Follows the same pass-through rule as OnSuspendMarginSchedule.
			if(MarginSchedule != null){
				SchedulerItemEventArgs e = new SchedulerItemEventArgs(success);

				MarginSchedule(this, e);
				return e.Success;
			}

			return success;
		}

		/// <summary>予定時刻よりもアイテムにあるマージンの分だけ早く発生します。</summary>
		/// <remarks>
		/// <see cref="DorteRa.Core.Scheduler.SuspendMarginSchedule"/>が発生したとき、
		/// <see cref="MarginSchedule"/>が発生するまでの予備時間をアイテムの設定より大きく
		/// または等しくすることで発生のキャンセルができます。
		/// <see cref="MarginSchedule"/>が発生した時は常に<see cref="Schedule"/>が発生します。
		/// </remarks>
		public event SchedulerItemEventHandler MarginSchedule;
		#endregion

		#region Event: Schedule
		internal void OnSchedule()
		{
			if(Schedule != null){
				Schedule(this, new EventArgs());
			}
		}

		/// <summary>予定時刻に発生します。</summary>
		public event EventHandler Schedule;
		#endregion


		#region UpdateNext
		internal void UpdateNext()
		{
			// Any Week flag makes the item weekly and Date is ignored. With no flags, Next is
			// simply Date plus Begin, which may lie in the past and then leaves the item not
			// Waiting.
			if(Week != DayOfWeekFlag.Non){
				DateTime next = DateTime.Today;

				//Begin
				next = next.Add(Begin);

				// Steps forward one day at a time from today at Begin until the day's flag is set
				// in Week, the time is still ahead and it differs from Last. With Week set to
				// Monday|Friday, Begin at 21:00 and now Friday 22:00, Friday 21:00 has passed and
				// Saturday and Sunday are not in Week, so Next becomes Monday 21:00.
				while(true){
					DayOfWeekFlag w = next.DayOfWeek.ToDayOfWeekFlag();

					if((w & Week) == w && next > DateTime.Now && next != Last){
						break;
					}

					next = next.AddDays(1);
				}

				Next = next;
			}else{
				Next = Date.Add(Begin);
			}
		}
		#endregion


		#region INotifyPropertyChanged 実装
		/// <summary><see cref="INotifyPropertyChanged.PropertyChanged"/>を発生させます。</summary>
		protected virtual void OnPropertyChanged(string name)
		{
			if(PropertyChanged != null){
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary><see cref="INotifyPropertyChanged"/>を実装します。</summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
	#endregion


	#region Class: SchedulerItem_Length
	/// <summary>開始時刻から継続時間分だけ処理時間を長くしたタイプのスケジュールアイテムです。</summary>
	public class SchedulerItem_Length : SchedulerItem
	{
		private TimeSpan _length;

		#region Property: Length
		/// <summary>継続時間を取得または設定します。</summary>
		/// <remarks>秒未満は切り捨てられます。</remarks>
		[XmlIgnore]
		public TimeSpan Length
		{
			get {return _length;}
			set
			{
				// Whole days are kept and only the sub-second part is dropped, so 1.02:00:00.9
				// becomes 1.02:00:00.
				value = new TimeSpan((int)value.TotalDays, value.Hours, value.Minutes, value.Seconds);

				if(Length != value){
					_length = value;
					OnPropertyChanged("Length");
				}
			}
		}
		/// <summary>
		/// シリアライズ用。
		/// 継続時間の<see cref="TimeSpan.Ticks"/>を取得または設定します。
		/// </summary>
		public long Length_Ticks
		{
			// Serialized in place of Length, which is excluded from XML.
			get {return Length.Ticks;}
			set {Length = TimeSpan.FromTicks(value);}
		}
		#endregion
	}
	#endregion

	#region Class: Scheduler_Length
	/// <summary>継続時間をもつスケジューラです。</summary>
	public class Scheduler_Length<T> : Scheduler<T>
		where T : SchedulerItem_Length
	{
		/// <summary>
		/// 複数の<see cref="SchedulerItem_Length"/>が重複するかどうかを更新します。
		/// </summary>
		protected override void UpdateDuplicate()
		{
			Dictionary<T, List<T>> duplicateList = new Dictionary<T, List<T>>();

			foreach(T scheduler in Items){
				bool dupe = false;

				if(scheduler.Waiting){
					DateTime d1 = scheduler.Next;

					// An item counts as a duplicate when its start falls inside an earlier item's
					// span, from that item's Next up to but not including Next plus Length. With A
					// at 21:00 for 30 minutes, B at 21:15 is flagged and listed under A, while B
					// at 21:30 is not.
					foreach(T target in Items){
						if(scheduler == target){
							break;
						}

						if(target.Waiting){
							DateTime t1 = target.Next;
							DateTime t2 = t1.Add(target.Length);

							if(t1 <= d1 && t2 > d1){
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
	}
	#endregion
}
