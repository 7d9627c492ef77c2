/*
 * Reuses the station-picking dialog with a NikkanSportsProgramGeter fetcher, its own title, and
 * "name:ID" items built from the NikkanSportsID values of MyRadioStation.
 */
using System;
using System.Linq;

namespace DorteRa.Core.Radio
{
	/// <summary>
	/// 日刊スポーツ番組表の局番号を選ぶダイアログ。選んだ局の番組を試しに表示する。
	/// 画面は Mufi の局選択と同じで、局の一覧と取得オブジェクトだけが違う。
	/// </summary>
	public class NikkanSportsDialog : MufiDialog
	{
		public NikkanSportsDialog()
			: base(new NikkanSportsProgramGeter(), "日刊スポーツ番組表の局の選択", RadioView.MyRadioStation.Select(st => st.Name + ":" + st.NikkanSportsID).ToArray())
		{
		}
	}
}
