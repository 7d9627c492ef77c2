using System;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// キー入力を監視し、キーが押されたことを通知するインターフェイスです
	/// </summary>
	public interface IKeyListener : IDisposable
	{
		/// <summary>
		/// キーが押されたときのイベントを表します
		/// </summary>
		event EventHandler KeyPressed;

		/// <summary>
		/// KeyListenerを示すパラメータを取得します。
		/// </summary>
		string KeyListenerParam { get; }
	}

	/// <summary>
	/// <see cref="IKeyListener"/>を作成するプラグインのインターフェイスです
	/// </summary>
	public interface IKeyListenerPlugin
	{
		/// <summary>
		/// 名前を取得します
		/// </summary>
		string Name { get; }

		/// <summary>
		/// 説明を取得します
		/// </summary>
		string Description { get; }

		/// <summary>
		/// プラグインを識別するGuidを取得します
		/// </summary>
		Guid Guid { get; }

		/// <summary>
		/// KeyListenerを作成するためのパラメータを取得または設定します
		/// </summary>
		string Param { get; set; }

		/// <summary>
		/// <see cref="Param"/>からKeyListenerを作成します
		/// </summary>
		IKeyListener CreateKeyListener();

		/// <summary>
		/// <see cref="Param"/>を編集するダイアログを表示します
		/// </summary>
		DialogResult ShowEditParamDialog(IWin32Window parent);
	}
}
