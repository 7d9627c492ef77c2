namespace DorteRa.Core
{
	/// <summary>辞書の変更の種類。</summary>
	public enum DictionaryChangedType : int
	{
		/// <summary>クリア。</summary>
		Clear = 0,
		/// <summary>追加。</summary>
		ItemAdded = 1,
		/// <summary>削除。</summary>
		ItemRemoved = 2,
		/// <summary>変更。</summary>
		ItemChanged = 4,
	}

	/// <summary><see cref="Scheduler{T}.Duplicate"/>を処理するメソッドを表します。</summary>
	public delegate void DuplicateEventHandler<T>(object sender, DuplicateEventArgs<T> e) where T : SchedulerItem;

	/// <summary>アイテム追加前のイベントを処理するメソッドを表します。</summary>
	public delegate void ItemAddingEventHandler<T>(object sender, ItemAddingEventArgs<T> e);

	/// <summary>アイテムのイベントを処理するメソッドを表します。</summary>
	public delegate void ItemEventHandler<T>(object sender, ItemEventArgs<T> e);

	/// <summary>リストの変更イベントを処理するメソッドを表します。</summary>
	public delegate void ListChangedExEventHandler<T>(object sender, ListChangedExEventArgs<T> e);

	/// <summary><see cref="Scheduler{T}.Schedule"/>を処理するメソッドを表します。</summary>
	public delegate void SchedulerEventHandler<T>(object sender, SchedulerEventArgs<T> e) where T : SchedulerItem;

	/// <summary>マージン付きのスケジュールイベントを処理するメソッドを表します。</summary>
	public delegate void SchedulerMarginEventHandler<T>(object sender, SchedulerMarginEventArgs<T> e) where T : SchedulerItem;
}
