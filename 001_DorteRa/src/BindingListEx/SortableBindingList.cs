/*
 * Adds single-property sorting to BindingListEx and keeps the list sorted as items are added or
 * changed. The sort property and direction live in two fields. ApplySortCore reorders the backing
 * List<T> with PropertyComparer and then raises a Reset through OnListChanged. OnListChanged lets
 * subscribers see each add or change first, re-sorts afterwards when a sort is active, and then
 * raises ListChangedExSorted with the affected item. For a deletion, that item comes from a field
 * that RemoveItem fills while the removal runs. LockSort blocks sort changes made through the
 * string overload and through RemoveSort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace DorteRa.Core
{
    /// <summary>
    /// ソート機能を持ったBindingList
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SortableBindingList<T> : BindingListEx<T>
    {
        /// <summary>
        /// ソート状態
        /// </summary>
        private ListSortDirection _sortDirectionCore = ListSortDirection.Ascending;
        /// <summary>
        /// ソートしているプロパティ
        /// </summary>
        private PropertyDescriptor _sortPropertyCore;
        /// <summary>
        /// ソートを常に行うか
        /// </summary>
        public bool LockSort { get; protected set; }
        /// <summary>
        /// 項目追加後にソートするか
        /// </summary>
        public bool Sorting { get; private set; }
        /// <summary>
        /// ソートを済ませた後に、変更された項目と共に発生するイベント
        /// </summary>
        public event ListChangedExEventHandler<T> ListChangedExSorted;
        /// <summary>
        /// 削除中の項目
        /// </summary>
        private T _removingItem;
        /// <summary>
        /// ソートの状態
        /// </summary>
        public ListSortDirection SortDirection
        {
            get { return SortDirectionCore; }
        }
        /// <summary>
        /// ソートしているプロパティ
        /// </summary>
        public PropertyDescriptor SortProperty
        {
            get { return SortPropertyCore; }
        }

        public SortableBindingList() : base() { }
        /// <summary>
        /// Items passed to a constructor go through the overridden OnListChanged, but no sort is
        /// set yet, so they keep their given order.
        /// </summary>
        public SortableBindingList(IEnumerable<T> collection) : base(collection) { }
        public SortableBindingList(bool allowDuplicate) : base(allowDuplicate) { }
        public SortableBindingList(bool allowDuplicate, bool allowNullItem) : base(allowDuplicate, allowNullItem) { }
        public SortableBindingList(bool allowDuplicate, IEnumerable<T> collection) : base (allowDuplicate, collection) { }
        public SortableBindingList(bool allowDuplicate, bool allowNullItem, IEnumerable<T> collection) : base(allowDuplicate, allowNullItem, collection) { }

        /// <summary>
        /// Sortをサポートしているかどうか
        /// </summary>
        protected override bool SupportsSortingCore
        {
            // Reports false while LockSort is true, so consumers that check SupportsSorting see
            // sorting as unavailable.
            get { return !LockSort; }
        }
        /// <summary>
        /// ソートしているかどうか
        /// </summary>
        protected override bool IsSortedCore
        {
            // A sort counts as active exactly while a sort property is stored; RemoveSortCore
            // clears it.
            get { return _sortPropertyCore != null; }
        }
        /// <summary>
        /// ソートの状態
        /// </summary>
        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirectionCore; }
        }
        /// <summary>
        /// ソートしているプロパティ
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortPropertyCore; }
        }

        /// <summary>
        /// ソートを行う
        /// </summary>
        /// <param name="property"></param>
        /// <param name="direction"></param>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // The state is stored before sorting so that the Reset raised at the end, and any
            // later add or change, see the new sort.
            this._sortDirectionCore = direction;
            this._sortPropertyCore = property;
            // Items is the list the base collection wraps; if it is not a List<T> it cannot be
            // sorted in place, so the sort state is dropped instead.
            var list = this.Items as List<T>;
            if (list != null)
            {
                var pcomp = new PropertyComparer(property, direction);
                // List<T>.Sort is not stable, so items with equal keys may change relative order
                // on each re-sort.
                list.Sort(pcomp);
            }
            else
            {
                RemoveSortCore();
            }
            // Raised even when the sort state was dropped, so bound views refresh either way.
            UpdateListChange();
        }

        /// <summary>
        /// ソートを解除する
        /// </summary>
        protected override void RemoveSortCore()
        {
            // Only the state is cleared: the items keep their current order and no ListChanged is
            // raised.
            _sortDirectionCore = ListSortDirection.Ascending;
            _sortPropertyCore = null;
        }

        /// <summary>
        /// ソートしながらListChangedイベントを発生させる
        /// </summary>
        /// <param name="e"></param>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            T item = default(T);
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
            {
                // Read before base.OnListChanged and before any re-sort, so this is the item at
                // the index the event reports.
                item = this[e.NewIndex];
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // The item has already left the list by now; RemoveItem keeps it in _removingItem
                // for this moment. Other change types leave item at default.
                item = _removingItem;
            }
            //Sort中の変更
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    //ソートをかける必要があるため、sortingをtrueにする。
                    Sorting = true;
                    break;
                case ListChangedType.ItemChanged:
                    //ソートをかける必要があるため、sortingをtrueにする。
                    Sorting = true;
                    break;
            }
            // Subscribers see the event with the unsorted index while Sorting is true, before the
            // list is reordered.
            base.OnListChanged(e);
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    //項目追加時、ソートがかかっていたら再度Sortする
                    Sorting = false;
                    if (IsSortedCore)
                    {
                        // Trace for an add to a sorted list: ListChanged(ItemAdded) fires, then
                        // ApplySortCore sorts and raises ListChanged(Reset) and
                        // ListChangedExSorted(Reset) through this method, and finally the code
                        // below raises ListChangedExSorted(ItemAdded) with the new item.
                        ApplySortCore(_sortPropertyCore, _sortDirectionCore);
                    }
                    break;
                case ListChangedType.ItemChanged:
                    Sorting = false;
                    if (IsSortedCore)
                    {
                        //変更されたプロパティがソート対象ならSortする
                        if (e.PropertyDescriptor == null || SortPropertyCore.Name == e.PropertyDescriptor.Name)
                        {
                            // A null descriptor means the change is not tied to one property, so
                            // it also triggers a re-sort. Properties are matched by name, not by
                            // descriptor identity.
                            ApplySortCore(_sortPropertyCore, _sortDirectionCore);
                        }
                    }
                    break;
                // Deletions, moves and resets don't disturb the sorted order, so no re-sort is
                // done.
                default:
                    break;
            }
            if (ListChangedExSorted != null)
            {
                // Raised for every change type, after any re-sort has finished.
                ListChangedExSorted(this, new ListChangedExEventArgs<T>(e.ListChangedType, item, e.PropertyDescriptor));
            }
        }

        /// <summary>
        /// 削除する項目をListChangedExSortedのために覚えておく
        /// </summary>
        protected override void RemoveItem(int index)
        {
            // An out-of-range index stores default, and the base call then throws
            // ArgumentOutOfRangeException.
            _removingItem = (index >= 0 && index < Count) ? this[index] : default(T);
            try
            {
                base.RemoveItem(index);
            }
            finally
            {
                // Cleared even when removal throws, so the field does not keep holding the removed
                // item.
                _removingItem = default(T);
            }
        }

        /// <summary>
        /// ソートする。
        /// </summary>
        /// <param name="property">ソートするプロパティ</param>
        /// <param name="direction">ソート順</param>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            if (property == null) { throw new ArgumentNullException("property"); }
            ApplySortCore(property, direction);
        }
        /// <summary>
        /// ソートする。
        /// </summary>
        /// <param name="propName">ソートにつかうプロパティの名前</param>
        /// <param name="direction">ソート順</param>
        public virtual void ApplySort(string propName, ListSortDirection direction)
        {
            // Checked before the lookup, so a locked list throws even for an unknown name.
            if (LockSort) { throw new InvalidOperationException("Sortは変更できません。"); }
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(T));
            // Looks up descriptors of T, not of each item's runtime type, and matches the name
            // case-sensitively.
            PropertyDescriptor pd = pdc.Find(propName, false);
            if (pd == null)
            {
                throw new ArgumentException("プロパティが存在しません。", propName);
            }
            ApplySort(pd, direction);
        }
        /// <summary>
        /// ソートをやめる
        /// </summary>
        public virtual void RemoveSort()
        {
            if (LockSort) { throw new InvalidOperationException("Sortは変更できません。"); }
            // The items stay in their current order; only later adds and changes stop being
            // re-sorted.
            RemoveSortCore();
        }

        /// <summary>
        /// ListChangeのイベントを発生させる
        /// </summary>
        protected void UpdateListChange()
        {
            // Goes through the override, so it also raises ListChangedExSorted with a Reset and a
            // default item.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// T型に合わせたソート用のPropertyComparer
        /// </summary>
        public class PropertyComparer : IComparer<T>
        {
            private PropertyDescriptor property;
            private ListSortDirection direction;

            public PropertyComparer(PropertyDescriptor prop, ListSortDirection dire)
            {
                property = prop;
                direction = dire;
            }
            public int Compare(T x, T y)
            {
                // The property is resolved again by name through reflection on each comparison,
                // rather than read through the descriptor.
                PropertyInfo propertyInfo = typeof(T).GetProperty(property.Name);

                object xValue = propertyInfo.GetValue(x, null);
                object yValue = propertyInfo.GetValue(y, null);

                // Descending swaps the values instead of negating the result, so nulls sort first
                // ascending and last descending; e.g. 3, null, 1 sorts as null, 1, 3 ascending and
                // as 3, 1, null descending.
                if (direction == ListSortDirection.Descending)
                {
                    object t = xValue;
                    xValue = yValue;
                    yValue = t;
                }

                return ObjectCompareTo(xValue, yValue);
            }
            private static int ObjectCompareTo(object x, object y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else if (x == null && y != null)
                {
                    return -1;
                }
                else if (x != null && y == null)
                {
                    return 1;
                }
                if (x is IComparable)
                {
                    // Comparable values use their own CompareTo, which receives the other value as
                    // an object.
                    return ((IComparable)x).CompareTo(y);
                }
                else if (x.Equals(y))
                {
                    return 0;
                }
                // Values that are neither comparable nor equal are ordered by their text using the
                // current culture; e.g. texts "b" and "a" put "a" first.
                return x.ToString().CompareTo(y.ToString());
            }
        }
    }

    /// <summary>
    /// 変更された項目を持つ<see cref="ListChangedEventArgs"/>
    /// </summary>
    public class ListChangedExEventArgs<T> : EventArgs
    {
        public ListChangedType ListChangedType { get; private set; }
        /// <summary>
        /// Holds the added, changed or removed element; it is default for resets and moves.
        /// </summary>
        public T Item { get; private set; }
        public PropertyDescriptor PropertyDescriptor { get; private set; }
        public ListChangedExEventArgs(ListChangedType listChangedType, T item, PropertyDescriptor propertyDescriptor)
        {
            ListChangedType = listChangedType;
            Item = item;
            PropertyDescriptor = propertyDescriptor;
        }
    }
}
