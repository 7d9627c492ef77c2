using System;

namespace MyApplication
{
    /// <summary>
    /// キーと値の組み合わせのデータ
    /// </summary>
    public class SDictionaryItem<K, V>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SDictionaryItem()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SDictionaryItem(K key, V value)
        {
            // Both values are stored as given, and a null key or value is accepted.
            Key = key;
            Value = value;
        }


        /// <summary>
        /// 辞書のキー
        /// </summary>
        public K Key { get; set; }

        /// <summary>
        /// 辞書の値
        /// </summary>
        public V Value { get; set; }
    }

    /// <summary>
    /// 独自例外クラス
    /// </summary>
    public class MyApplicationException : System.ApplicationException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MyApplicationException()
        {

        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MyApplicationException(string mess)
            : base(mess)
        {

        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MyApplicationException(string mess, Exception err)
            : base(mess, err)
        {

        }

    }
}
