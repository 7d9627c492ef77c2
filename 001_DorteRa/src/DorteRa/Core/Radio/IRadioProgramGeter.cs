using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
	/// <summary>ステーションアプロ確認プログラム取得子</summary>
	public interface IRadioProgramGeter
	{
		/// <summary>オンエアプログラムの配列を取得します。</summary>
		RadioProgram[] GetPrograms(string arg, DateTime date);
		/// <summary>オンエアプログラムを取得します。</summary>
		RadioProgram GetProgram(string arg, DateTime date);
		/// <summary>局アプロ確認プログラム編集ダイアログを表示します。</summary>
		/// <returns>OKなら編集後の引数、キャンセルなら元の引数。</returns>
		string EditRadioStation(IWin32Window dialogOwner, string arg);
	}
}
