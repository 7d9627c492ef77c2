/*
 * Extends BindingList with optional rejection of duplicate and null items, a cancelable
 * notification before an item is stored, and a notification after removal that carries the removed
 * item. Add, Insert and AddRange go through InsertItem, and indexer assignment goes through
 * SetItem. Both check for duplicates, then for null, then ask ItemAdding handlers before the base
 * list stores the item. RemoveItem and ClearItems keep the items first, let the base list remove
 * them and raise its ListChanged, and only then raise ItemRemoved for each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DorteRa.Core
{
    public class BindingListEx<T> : BindingList<T>
    {
        #region プロパティ
        /// <summary>
        /// Both flags are fixed by the constructor. True, the default, turns off the matching check
        /// in InsertItem and SetItem.
        /// </summary>
        public bool AllowDuplicate { get; private set; }
        public bool AllowNullItem { get; private set; }
        #endregion
        #region イベント
        /// <summary>
        /// A handler that sets Cancel turns the add or replace into a silent no-op, with no
        /// exception and no ListChanged.
        /// </summary>
        public event ItemAddingEventHandler<T> ItemAdding;
        /// <summary>
        /// Raised only after the base list has removed the item and raised its own ListChanged.
        /// </summary>
        public event ItemEventHandler<T> ItemRemoved;
        #endregion
        #region コンストラクタ
        public BindingListEx()
        {
            AllowDuplicate = true;
            AllowNullItem = true;
        }
        public BindingListEx(bool allowDuplicate)
        {
            AllowDuplicate = allowDuplicate;
            AllowNullItem = true;
        }
        public BindingListEx(bool allowDuplicate, bool allowNullItem)
        {
            AllowDuplicate = allowDuplicate;
            AllowNullItem = allowNullItem;
        }


        public BindingListEx(IEnumerable<T> collection)
        {
            AllowDuplicate = true;
            AllowNullItem = true;
            AddRange(collection);
        }
        public BindingListEx(bool allowDuplicate, IEnumerable<T> collection)
        {
            AllowDuplicate = allowDuplicate;
            AllowNullItem = true;
            AddRange(collection);
        }
        /// <summary>
        /// The flags are set before AddRange, so the initial items are checked against them; e.g.
        /// allowDuplicate false with {1, 1} throws ArgumentException on the second 1.
        /// </summary>
        public BindingListEx(bool allowDuplicate, bool allowNullItem, IEnumerable<T> collection)
        {
            AllowDuplicate = allowDuplicate;
            AllowNullItem = allowNullItem;
            AddRange(collection);
        }
        #endregion

        /// <summary>
        /// リストの後ろに要素を追加する
        /// </summary>
        /// <param name="collection">追加する要素のIEnumerableのオブジェクト</param>
        public void AddRange(IEnumerable<T> collection)
        {
            // A failure partway leaves the earlier items in the list, because each Add commits on
            // its own and raises its own ListChanged.
            if (collection == null) { throw new ArgumentNullException("collection"); }
            foreach (T item in collection)
            {
                Add(item);
            }
        }
        /// <summary>
        /// Copies the items into a new List, so later changes to this list don't show in the
        /// result; as an instance method it is chosen over the LINQ ToList extension.
        /// </summary>
        public List<T> ToList()
        {
            List<T> l = new List<T>();
            l.AddRange(this);
            return l;
        }
        public T[] ToArray()
        {
            return ToList().ToArray();
        }

        #region 追加、削除
        /// <summary>
        /// 要素を追加する直前に呼び出されます。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        protected override void InsertItem(int index, T item)
        {
            // The duplicate check runs before the null check, so with both flags false, adding
            // null to a list that already holds null throws ArgumentException rather than
            // ArgumentNullException.
            if (!AllowDuplicate && IndexOf(item) >= 0) { throw new ArgumentException("item"); }
            if (!AllowNullItem && item == null) { throw new ArgumentNullException("item"); }
            // On cancellation the item is not stored and no error is raised, so the caller's Add
            // returns normally.
            if (!OnItemAdding(item))
            {
                return;
            }
            base.InsertItem(index, item);
        }
        protected override void SetItem(int index, T item)
        {
            if (!AllowDuplicate)
            {
                int found = IndexOf(item);
                // An equal item at the same index is allowed, so a value can be written back in
                // place; e.g. in [a, b], setting index 0 to a passes (found 0), but setting it to
                // b throws (found 1).
                if (found >= 0 && found != index) { throw new ArgumentException("item"); }
            }
            if (!AllowNullItem && item == null) { throw new ArgumentNullException("item"); }
            if (!OnItemAdding(item))
            {
                return;
            }
            base.SetItem(index, item);
        }
        /// <summary>
        /// 要素を削除する前に呼び出される
        /// </summary>
        /// <param name="index"></param>
        protected override void RemoveItem(int index)
        {
            // Checked up front because this[index] must be read before removal to keep the item
            // for ItemRemoved.
            if (index < 0 || index >= Count) { throw new ArgumentOutOfRangeException("index"); }
            T item = this[index];
            base.RemoveItem(index);
            // The handler runs after the item is gone, so Count already reflects the removal.
            OnRemoveItem(item);
        }
        /// <summary>
        /// Clear が RemoveItem を通らないので、消した要素ごとに ItemRemoved を発生させる
        /// </summary>
        protected override void ClearItems()
        {
            // The snapshot is needed because the base clear empties the list; handlers then get
            // the items in their former order, after the list is already empty.
            List<T> items = ToList();
            base.ClearItems();
            foreach (T item in items)
            {
                OnRemoveItem(item);
            }
        }
        protected virtual bool OnItemAdding(T item)
        {
            if (ItemAdding != null)
            {
                ItemAddingEventArgs<T> e = new ItemAddingEventArgs<T>(item);
                // All handlers share one args object, so the value of Cancel after every handler
                // has run decides the outcome.
                ItemAdding(this, e);
                if (e.Cancel) { return false; }
            }
            return true;
        }
        protected virtual void OnRemoveItem(T item)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(this, new ItemEventArgs<T>(item));
            }
        }
        #endregion
    }

    public class ItemEventArgs<T> : EventArgs
    {
        #region プロパティ
        public T Item { get; private set; }
        #endregion
        #region コンストラクタ
        public ItemEventArgs(T item)
        {
            Item = item;
        }
        #endregion
    }

    /// <summary>
    /// Derives from CancelEventArgs so ItemAdding handlers can veto an add by setting Cancel, which
    /// starts out false.
    /// </summary>
    public class ItemAddingEventArgs<T> : CancelEventArgs
    {
        #region プロパティ
        public T Item { get; private set; }
        #endregion
        #region コンストラクタ
        public ItemAddingEventArgs(T item)
        {
            Item = item;
        }
        #endregion
    }
}
