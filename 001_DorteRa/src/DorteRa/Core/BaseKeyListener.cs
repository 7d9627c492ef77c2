/*
 * Base types for sources that raise KeyPressed. BaseKeyListener holds the event and a dispose
 * pattern that subclasses extend by overriding Dispose(bool). BaseMessageFilterListener adds
 * itself to the application's message filters when constructed, so PreFilterMessage sees the
 * thread's messages, and removes itself on explicit disposal.
 */
using System;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// IKeyListenerインターフェイスを実装した抽象クラスです
	/// </summary>
	public abstract class BaseKeyListener : IKeyListener, IDisposable
	{
		
		/// <summary>
		/// キーが押されたときのイベントを表します
		/// </summary>
		public event EventHandler KeyPressed;

		/// <summary>
		/// KeyListenerを示すパラメータを取得します。
		/// </summary>
		public abstract string KeyListenerParam { get; }

		/// <summary>
		/// 新しくBaseKeyListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		protected BaseKeyListener()
		{
		}

		/// <summary>
		/// Dispose() does not suppress finalization, so Dispose(bool) may run again with false from
		/// the finalizer and overrides must tolerate that.
		/// </summary>
		~BaseKeyListener()
		{
			Dispose(false);
		}
		/// <summary>
		/// オブジェクトが使用しているすべてのリソースを解放します
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}
		/// <summary>
		/// オブジェクトが使用しているすべてのリソースを解放します
		/// </summary>
		public virtual void Dispose(bool disposeing)
		{
		}

		/// <summary>
		/// KeyPressedイベントを発生させます
		/// </summary>
		protected void OnKeyPressed()
		{
			// The local copy keeps a concurrent unsubscribe from nulling the delegate between the
			// check and the call.
			EventHandler handler = KeyPressed;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}
	}

	/// <summary>
	/// メッセージフィルタを使用するためのIKeyListenerインターフェイスを実装した抽象クラスです
	/// </summary>
	public abstract class BaseMessageFilterListener : BaseKeyListener, IMessageFilter
	{
		public abstract bool PreFilterMessage(ref Message m);

		public BaseMessageFilterListener()
		{
			Application.AddMessageFilter(this);
		}

		public override void Dispose(bool disposed)
		{
			if (disposed)
			{
				// Only explicit disposal removes the filter; the finalizer path leaves the list
				// untouched.
				Application.RemoveMessageFilter(this);
			}
			base.Dispose(disposed);
		}
	}
}
