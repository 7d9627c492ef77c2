/*
 * Carries the item about to be added, with the Cancel flag inherited from CancelEventArgs for a
 * handler to set.
 */
using System.ComponentModel;

namespace DorteRa.Core
{
    /// <summary>
    /// 新規アイテム追加を実施する際に通知するイベントの引数
    /// </summary>
    public class NewItemEventArgs<T> : CancelEventArgs
    {
        /// <summary>
        /// 新規追加する項目
        /// </summary>
        public T Item
        {
            get;
            private set;
        }

        public NewItemEventArgs(T item)
        {
            this.Item = item;
        }
    }
}
