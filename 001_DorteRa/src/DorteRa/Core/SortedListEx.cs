/*
 * Presents a SortedList keyed by each item as an IList, keeping items ordered by the default
 * comparer or by one passed to the constructor. Indexes follow sort order: IndexOf, the indexer
 * and RemoveAt all address the sorted position, and enumeration yields values in that order. Items
 * the comparer reports as equal count as one key, so adding such a duplicate throws.
 */
using System;
using System.Collections.Generic;

namespace DorteRa.Core
{
    /// <summary>
    /// IComparerをメンバに指定できるリスト
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public class SortedListEx<TValue> : IList<TValue>
    {
        System.Collections.Generic.SortedList<TValue,TValue> _base;
        public SortedListEx()
        {
            this._base = new SortedList<TValue, TValue>();
        }
        public SortedListEx(IComparer<TValue> comparer)
        {
            this._base = new SortedList<TValue, TValue>(comparer);
        }

        public int IndexOf(TValue item)
        {
            return this._base.IndexOfKey(item);
        }

        /// <summary>
        /// Places the item at its sorted position, exactly as Add does.
        /// </summary>
        public void Insert(int index, TValue item)
        {
            this._base.Add(item, item);
        }

        public TValue this[int index]
        {
            get
            {
                return this._base.Values[index];
            }
            set
            {
                throw new NotImplementedException("this[int index].set");
            }
        }

        /// <summary>
        /// The item is both key and value; SortedList.Add throws ArgumentException for a key
        /// already present.
        /// </summary>
        public void Add(TValue item)
        {
            this._base.Add(item, item);
        }

        public bool Contains(TValue item)
        {
            return this._base.ContainsKey(item);
        }

        /// <summary>
        /// Copies in sorted order starting at arrayIndex and stops without error when the array
        /// runs out of room, so a short array receives only the first items that fit.
        /// </summary>
        public void CopyTo(TValue[] array, int arrayIndex)
        {
            for (var i = 0; i != this.Count; ++i)
            {
                if (array.Length <= i + arrayIndex) return;
                array[i + arrayIndex] = this[i];
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(TValue item)
        {
            return _base.Remove(item);
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            return _base.Values.GetEnumerator();
        }

        public void RemoveAt(int index)
        {
            this._base.RemoveAt(index);
        }

        public void Clear()
        {
            this._base.Clear();
        }

        public int Count
        {
            get { return _base.Count; }
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._base.Values.GetEnumerator();
        }
    }
}
