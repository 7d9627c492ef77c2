namespace DorteRa.Controls
{
	/// <summary>
	/// ToolStripの余った幅を埋めて伸びる項目のインターフェイスです
	/// </summary>
	public interface ISpringToolStripControl
	{
		/// <summary>
		/// 余った幅を埋めるかどうかを取得します
		/// </summary>
		bool Spring { get; }
	}
}
