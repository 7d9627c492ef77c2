/*
 * Presents a dictionary of type D as a collection of Pair<K,V>, so entries can be added, removed
 * and enumerated as pair objects. Each operation forwards to the wrapped dictionary. Enumeration
 * creates a new Pair for every entry, so changing a yielded pair leaves the dictionary unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MyApplication
{
	public class SDictionary<D,K,V> : ICollection<Pair<K,V>>, IEnumerable<Pair<K,V>>
		where D : IDictionary<K,V>,new()
	{
        private D Dictionary {get;set;}
		public SDictionary()
		{
			// default(D) is non-null only when D is a value type, and then it is used as is; for a
			// reference type a new D is created.
			Dictionary = default(D) != null ? default(D) : new D();
		}
		public SDictionary(D dic)
		{
			if(dic == null) throw new ArgumentNullException("dic");
			Dictionary = dic;
		}

		#region ICollection<Pair<K,V>> メンバ

		public void Add(Pair<K, V> item)
		{
			if(item == null) throw new ArgumentNullException("item");
			// Duplicate keys are handled by D's Add; Dictionary<K,V> throws ArgumentException.
			Dictionary.Add(item.First, item.Second);
		}

		public void Clear()
		{
			Dictionary.Clear();
		}

		public bool Contains(Pair<K, V> item)
		{
			if(item == null) throw new ArgumentNullException("item");
			// Matches by key only; the pair's Second value is not compared. Remove likewise
			// removes by key.
			return Dictionary.ContainsKey(item.First);
		}

		public void CopyTo(Pair<K, V>[] array, int arrayIndex)
		{

			if(array == null) throw new ArgumentNullException("item");
			if(arrayIndex < 0) throw new ArgumentOutOfRangeException("arrayIndex");

			int i = arrayIndex;
			foreach(Pair<K, V> pair in this)
			{
				// When the array is too small, copying stops at its end instead of throwing.
				if(i >= array.Length) break;
				array[i++] = pair;
			}
		}

		public int Count
		{
			get
			{
				return Dictionary.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return Dictionary.IsReadOnly;
			}
		}

		public bool Remove(Pair<K, V> item)
		{
			if(item == null) throw new ArgumentNullException("item");
			return Dictionary.Remove(item.First);
		}

		#endregion

		#region IEnumerable<Pair<K,V>> メンバ

		public IEnumerator<Pair<K,V>> GetEnumerator()
		{
			foreach (KeyValuePair<K,V> pair in Dictionary)
			{
				yield return new Pair<K,V>(pair.Key, pair.Value);
			}
		}

		#endregion

		#region IEnumerable メンバ

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach(KeyValuePair<K,V> pair in Dictionary)
			{
				yield return new Pair<K,V>(pair.Key, pair.Value);
			}
		}

		#endregion
	}
}
