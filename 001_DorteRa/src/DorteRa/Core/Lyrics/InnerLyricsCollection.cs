/*
 * Keyed collection base for the lyrics collections, which can be frozen. Once ReadOnly is true,
 * the clear, insert, remove and replace hooks all throw InvalidOperationException, which blocks
 * Add, Remove, Clear and the indexer setter alike. ReadOnly can only be set within the assembly;
 * LyricsReader sets it after loading.
 */
using System;
using System.Collections.ObjectModel;

namespace DorteRa.Core.Lyrics
{
    public abstract class InnerLyricsCollection<TKey,TItem> : KeyedCollection<TKey, TItem>
    {
        ///<summary>
        ///Collectionへの追加、更新を禁止させる場合はTrueに設定します。
        ///</summary>
        public bool ReadOnly
        {
            get;
            internal set;
        }

        protected override void ClearItems()
        {
            if (ReadOnly)
            {
                throw new InvalidOperationException("Collectionを変更できません。");
            }
            base.ClearItems();
        }

        protected override void InsertItem(int index, TItem item)
        {
            if (ReadOnly)
            {
                throw new InvalidOperationException("Collectionを変更できません。");
            }
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (ReadOnly)
            {
                throw new InvalidOperationException("Collectionを変更できません。");
            }
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, TItem item)
        {
            if (ReadOnly)
            {
                throw new InvalidOperationException("Collectionを変更できません。");
            }
            base.SetItem(index, item);
        }
    }
}
