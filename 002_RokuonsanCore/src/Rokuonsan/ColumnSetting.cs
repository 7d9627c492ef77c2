/*
 * Holds the settings for one file-list column: an internal name, header text, a width and a
 * detail-info number.
 */
namespace Rokuonsan
{
    /// <summary>
    /// ファイル一覧の列の設定を保持します。
    /// </summary>
    public class ColumnSetting
    {
        private string _name;
        private string _text;
        private int _width;
        private int _tag;

        /// <summary>
        /// 列の名前を取得または設定します。
        /// </summary>
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// 列の見出しを取得または設定します。
        /// </summary>
        public string Text { get { return _text; } set { _text = value; } }
        /// <summary>
        /// 列の幅を取得または設定します。
        /// </summary>
        public int Width { get { return _width; } set { _width = value; } }
        /// <summary>
        /// 列に表示するファイルの詳細情報の番号を取得または設定します。0なら無し。
        /// </summary>
        public int Tag { get { return _tag; } set { _tag = value; } }

        /// <summary>
        /// Leaves Name and Text null and Width and Tag at 0, so no detail info is shown until Tag
        /// is set.
        /// </summary>
        public ColumnSetting()
        {
        }

        /// <summary>
        /// Chains to the full constructor with Tag 0, the value that means no detail info.
        /// </summary>
        public ColumnSetting(string name, string text, int width)
            : this(name, text, width, 0)
        {
        }

        public ColumnSetting(string name, string text, int width, int tag)
        {
            _name = name;
            _text = text;
            _width = width;
            _tag = tag;
        }
    }
}
