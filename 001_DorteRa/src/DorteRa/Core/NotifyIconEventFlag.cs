/*
 * Flags for the tray-icon mouse actions a listener reacts to, and the form condition under which
 * it reacts. Each single action has its own bit in the low twelve bits, so actions can be
 * combined, and Full (0x0FFF) sets all twelve. The aliases share values with single actions, so
 * Enum.ToString may return either name. The form condition is a plain enum taking one value at a
 * time, with Always as the zero default.
 */
using System;

namespace DorteRa.Core
{
	/// <summary>
	/// NotifyIconの反応するマウス操作です
	/// </summary>
	[Flags]
	public enum NotifyIconEventFlag : int
	{
		/// <summary>なし</summary>
		None = 0,
		/// <summary>左ボタンを離した</summary>
		LeftButtonUp = 0x0001,
		/// <summary>右ボタンを離した</summary>
		RightButtonUp = 0x0002,
		/// <summary>中ボタンを離した</summary>
		MiddleButtonUp = 0x0004,
		/// <summary>X1ボタンを離した</summary>
		XButton1Up = 0x0008,
		/// <summary>X2ボタンを離した</summary>
		XButton2Up = 0x0010,
		/// <summary>左ボタンのダブルクリック</summary>
		LeftButtonClick = 0x0020,
		/// <summary>右ボタンのダブルクリック</summary>
		RightButtonClick = 0x0040,
		/// <summary>中ボタンのダブルクリック</summary>
		MiddleButtonClick = 0x0080,
		/// <summary>X1ボタンのダブルクリック</summary>
		XButton1Click = 0x0100,
		/// <summary>X2ボタンのダブルクリック</summary>
		XButton2Click = 0x0200,
		/// <summary>ホイールを上に回した</summary>
		WheelUp = 0x0400,
		/// <summary>ホイールを下に回した</summary>
		WheelDown = 0x0800,
		/// <summary>
		/// Each combined value pairs a button's release with its double click; this one is 0x0001 |
		/// 0x0020 = 0x0021.
		/// </summary>
		LeftButtonUpOrDoubleClick = LeftButtonUp | LeftButtonClick,
		RightButtonUpOrDoubleClick = RightButtonUp | RightButtonClick,
		MiddleButtonUpOrDoubleClick = MiddleButtonUp | MiddleButtonClick,
		XButton1UpDoubleClick = XButton1Up | XButton1Click,
		XButton2UpDoubleClick = XButton2Up | XButton2Click,
		/// <summary>設定ファイルで使う名前 (左クリック)</summary>
		LButton = LeftButtonUp,
		/// <summary>設定ファイルで使う名前 (中クリック)</summary>
		MButton = MiddleButtonUp,
		/// <summary>設定ファイルで使う名前 (左ダブルクリック)</summary>
		DLButton = LeftButtonClick,
		/// <summary>全て</summary>
		Full = 0x0FFF,
	}

	/// <summary>
	/// NotifyIconのイベントを発生させるFormの状態です
	/// </summary>
	public enum NotifyIconEventFormFlag : int
	{
		/// <summary>常に</summary>
		Always = 0,
		/// <summary>Formが表示されているとき</summary>
		Visible = 1,
		/// <summary>Formが表示されていないとき</summary>
		Invisible = 2,
		/// <summary>Formがアクティブなとき</summary>
		Active = 3,
	}
}
