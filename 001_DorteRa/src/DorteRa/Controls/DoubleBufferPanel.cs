/*
 * A user control that turns on double buffering and user painting, so the control draws itself
 * off-screen without a separate background-erase pass.
 */
using System.Windows.Forms;


namespace DorteRa.Controls
{
	/// <summary>ダブルバッファリングパネルです。</summary>
	public class DoubleBufferPanel : UserControl
	{
		/// <summary>ダブルバッファリングを有効にしてコンストラクタの新しインスタンスを初期化します。</summary>
		public DoubleBufferPanel()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);					//OnPaint の処理を実装しないと背景、フレームが変になる
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);			//バックグラウンドクリアなし
		}
	}
}
