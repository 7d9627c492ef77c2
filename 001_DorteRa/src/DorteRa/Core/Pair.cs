namespace DorteRa.Core
{
    using System.Xml.Serialization;

    /// <summary>
    /// ２つのオブジェクトを扱うためのクラス
    /// </summary>
    /// <typeparam name="F">１つ目に持つオブジェクトの型</typeparam>
    /// <typeparam name="S">２つ目に持つオブジェクトの型</typeparam>
    [System.Serializable]
    public class Pair<F, S>
    {
        /// <summary>
        /// 初期化する
        /// </summary>
        public Pair()
        {
        }

        /// <summary>
        /// 引数を指定して初期化する
        /// </summary>
        /// <param name="first">一つ目の引数</param>
        /// <param name="second">二つ目の引数</param>
        public Pair(F first, S second)
        {
            // Together with the parameterless constructor and the public setters, this lets
            // XmlSerializer create a Pair and fill it when reading XML.
            this.First = first;
            this.Second = second;
        }

        /// <summary>
        /// 一つ目の引数
        /// </summary>
        public F First { get; set; }

        /// <summary>
        /// 二つ目の引数
        /// </summary>
        public S Second { get; set; }
    }
}
