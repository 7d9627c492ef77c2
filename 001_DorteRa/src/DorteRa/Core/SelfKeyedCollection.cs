/*
 * Each item is its own key, so items are looked up by themselves and duplicates throw.
 */
namespace DorteRa.Core
{
    /// <summary>
    /// 要素を通じて操作可能なCollectionクラス
    /// </summary>
    public class SelfKeyedCollection<T> : System.Collections.ObjectModel.KeyedCollection<T, T>
    {
        protected override T GetKeyForItem(T item)
        {
            return item;
        }
    }
}
