/*
 * Event argument types that carry a scheduler item, a success flag for margin events, or a map of
 * duplicate items.
 */
namespace DorteRa.Core
{
    using System;
using System.Collections.Generic;

    /// <summary>
    /// スケジューライベントの引数
    /// </summary>
    public class SchedulerEventArgs<T> : EventArgs
        where T : SchedulerItem
    {
        /// <summary>
        /// 対象のアイテム
        /// </summary>
        public T Item { get; private set; }

        public SchedulerEventArgs(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            Item = item;
        }
    }

    public class SchedulerMarginEventArgs<T> : SchedulerEventArgs<T>
    where T : SchedulerItem
    {
        public bool Success { get; set; }

        public SchedulerMarginEventArgs(T item)
            : base(item)
        {
            // Success starts false until a handler sets it.
            Success = false;
        }
    }

    public class DuplicateEventArgs<T> : EventArgs
        where T : SchedulerItem
    {
        public Dictionary<T, List<T>> DuplicateList { get; private set; }

        /// <summary>
        /// The dictionary is stored by reference without a null check, so changes a handler makes
        /// to it are visible to the code that raised the event.
        /// </summary>
        public DuplicateEventArgs(Dictionary<T, List<T>> duplicateList)
        {
            this.DuplicateList = duplicateList;
        }
    }
}
