/*
 * Raises KeyPressed when the given tray icon is clicked with the buttons selected in
 * NotifyIconEventFlag, provided the optional form is in the state NotifyIconEventFormFlag
 * requires. Clicks come from two places: the icon's public MouseClick or MouseDoubleClick event,
 * and a nested NativeWindow that uses reflection to attach to the icon's hidden message window and
 * watch X-button messages. If that attachment fails, the event handler covers X buttons itself.
 * Disposal detaches both, then raises Disposed once.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// 通知領域アイコンでの操作をサポートするBaseKeyListenerクラスです。
	/// </summary>
	internal class NotifyIconListener : BaseKeyListener
	{
		/// <summary>
		/// NotifyIconを取得します
		/// </summary>
		public NotifyIcon NotifyIcon
		{
			get;
			private set;
		}

		/// <summary>
		/// NotifyIconの反応するイベントを取得します
		/// </summary>
		public NotifyIconEventFlag NotifyIconEventFlag
		{
			get;
			private set;
		}

		/// <summary>
		/// NotifyIcon% Formステータスをを取得します
		/// </summary>
		public NotifyIconEventFormFlag NotifyIconEventFormFlag
		{
			get;
			private set;
		}

		/// <summary>
		/// Formを取得します
		/// </summary>
		public Form Form
		{
			get;
			private set;
		}

		/// <summary>
		/// Always passes without a form; the other modes fail when Form is null, and any unlisted
		/// value yields false.
		/// </summary>
		private bool FormState
		{
			get
			{
				bool state = false;
				switch (NotifyIconEventFormFlag)
				{
					case NotifyIconEventFormFlag.Always:
						state = true;
						break;

					case NotifyIconEventFormFlag.Invisible:
						state = (Form != null && !Form.Visible);
						break;

					case NotifyIconEventFormFlag.Visible:
						state = (Form != null && Form.Visible);
						break;

					case NotifyIconEventFormFlag.Active:
						// Form.ActiveForm is the application's active form, so Active also
						// requires this form to be the focused one.
						state = (Form != null && Form.Visible && Form.ActiveForm == Form);
						break;

				}
				return state;
			}
		}

		/// <summary>
		/// 新しくNotifyIconListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="notifyIcon">NotifyIcon</param>
		/// <param name="flag">反応するクリックイベント</param>
		public NotifyIconListener(NotifyIcon notifyIcon, NotifyIconEventFlag flag) : this(notifyIcon, flag, null, NotifyIconEventFormFlag.Always)
		{
		}

		/// <summary>
		/// 新しくNotifyIconListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="notifyIcon">NotifyIcon</param>
		/// <param name="flag">反応するクリックイベント</param>
		/// <param name="form">親フォーム</param>
		/// <param name="formFlag">親フォームの状態</param>
		public NotifyIconListener(NotifyIcon notifyIcon, NotifyIconEventFlag flag, Form form, NotifyIconEventFormFlag formFlag)
		{
			if (notifyIcon == null) throw new ArgumentNullException("notifyIcon");
			if (flag == NotifyIconEventFlag.None) throw new ArgumentNullException("flag");

			NotifyIcon = notifyIcon;
			NotifyIconEventFlag = flag;

			Form = form;
			NotifyIconEventFormFlag = formFlag;

			// Only one event is subscribed: any ...Up flag selects MouseClick, otherwise any
			// ...Click flag selects MouseDoubleClick; with both kinds set, only MouseClick is
			// used.
			if (0 < (NotifyIconEventFlag & (NotifyIconEventFlag.LeftButtonUp | NotifyIconEventFlag.MiddleButtonUp | NotifyIconEventFlag.RightButtonUp | NotifyIconEventFlag.XButton1Up | NotifyIconEventFlag.XButton2Up)))
			{
				notifyIcon.MouseClick += notifyIcon_MouseClick;
			}
			else if (0 < (NotifyIconEventFlag & (NotifyIconEventFlag.LeftButtonClick | NotifyIconEventFlag.MiddleButtonClick | NotifyIconEventFlag.RightButtonClick | NotifyIconEventFlag.XButton1Click | NotifyIconEventFlag.XButton2Click)))
			{
				notifyIcon.MouseDoubleClick += notifyIcon_MouseClick;
			}
			
			// A failed hook leaves _notifyIconListenerWindow null, which the click handler takes
			// as its cue to handle X buttons itself.
			try
			{
				_notifyIconListenerWindow = new NotifyIconListenerWindow(this);
			}
			catch (ApplicationException)
			{
			}
		}

		private class NotifyIconListenerWindow : NativeWindow, IDisposable
		{
			private const int WM_XBUTTONDOWN = 0x020B;
			private const int WM_XBUTTONUP = 0x020C;
			private const int WM_XBUTTONDBLCLK = 0x020D;
			private const int WM_MOUSEHWHEEL = 0x020E;
			private bool _doubleClick;
			private MouseButtons _mouseButtons;
			private NotifyIconListener _listener;
			private NativeWindow _notifyIconWindow;
			private int _notifyIconId;

			public NotifyIconListenerWindow(NotifyIconListener listener)
			{
				if (listener == null) throw new ArgumentNullException("listener");

				_listener = listener;

				try
				{
					// Reads NotifyIcon's non-public instance field "window" and static field
					// "WM_TRAYMOUSEMESSAGE"; if either is absent or of another type, construction
					// fails with ApplicationException, otherwise AssignHandle routes that window's
					// messages through WndProc before the original handling.
					_notifyIconWindow = (NativeWindow)typeof(NotifyIcon).InvokeMember("window", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField, null, _listener.NotifyIcon, null);
					_notifyIconId = (int)typeof(NotifyIcon).InvokeMember("WM_TRAYMOUSEMESSAGE", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField, null, _listener.NotifyIcon, null);
					AssignHandle(_notifyIconWindow.Handle);
				}
				catch (Exception err)
				{
					throw new ApplicationException("NotifyIconのフックに失敗しました", err);
				}
			}

			protected override void WndProc(ref Message m)
			{
				if (m.Msg == _notifyIconId)
				{
					// For tray callbacks the mouse message code is carried in lParam.
					switch ((int)m.LParam)
					{
						case WM_MOUSEHWHEEL:
							break;

						case WM_XBUTTONDOWN:
							// The buttons are sampled when pressed, because by the up message the
							// released X button no longer shows as down.
							_mouseButtons = Control.MouseButtons;
							break;

						// A double-click arrives as down, up, down, double-click, up: the first up
						// raises the Up flags, the double-click raises the Click flags and sets
						// _doubleClick, and the last up is skipped and clears it.
						case WM_XBUTTONUP:
							if (!_doubleClick && _listener.FormState)
							{
								// Both lines can fire if both X buttons were held at press time.
								if (0 < (_listener.NotifyIconEventFlag & NotifyIconEventFlag.XButton1Up) && 0 < (_mouseButtons & MouseButtons.XButton1)) _listener.OnKeyPressed();
								if (0 < (_listener.NotifyIconEventFlag & NotifyIconEventFlag.XButton2Up) && 0 < (_mouseButtons & MouseButtons.XButton2)) _listener.OnKeyPressed();
							}
							_doubleClick = false;
							break;

						case WM_XBUTTONDBLCLK:
							_doubleClick = true;
							if (_listener.FormState)
							{
								if (0 < (_listener.NotifyIconEventFlag & NotifyIconEventFlag.XButton1Click) && 0 < (_mouseButtons & MouseButtons.XButton1)) _listener.OnKeyPressed();
								if (0 < (_listener.NotifyIconEventFlag & NotifyIconEventFlag.XButton2Click) && 0 < (_mouseButtons & MouseButtons.XButton2)) _listener.OnKeyPressed();
							}
							break;
					}
				}
				// Every message is passed on so the icon keeps its normal behavior.
				base.WndProc(ref m);
			}

			public void Dispose()
			{
				// Releasing the handle gives the window back its original procedure.
				ReleaseHandle();
			}
		}
		NotifyIconListenerWindow _notifyIconListenerWindow;

		/// <summary>
		/// IDisposableインターフェイスの実装に必要な、<see cref="DorteRa.Core.NotifyIconListener.Dispose"/>メソッドのオーバーロードです。
		/// </summary>
		public override void Dispose(bool disposeing)
		{
			// Removing both handlers is harmless though only one was added; nulling NotifyIcon
			// makes a repeat call skip this block.
			if (disposeing)
			{
				Console.WriteLine("Q");
				if (NotifyIcon != null)
				{
					NotifyIcon.MouseClick -= notifyIcon_MouseClick;
					NotifyIcon.MouseDoubleClick -= notifyIcon_MouseClick;
					NotifyIcon = null;
				}

				if (_notifyIconListenerWindow != null)
				{
					_notifyIconListenerWindow.Dispose();
					_notifyIconListenerWindow = null;
				}
				OnDisposed();
				Console.WriteLine("A");
			}
			base.Dispose(disposeing);
		}

		/// <summary>
		/// NotifyIcon上でクリックされたとき実行されるイベントです
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">NotifyIconのマウスを管理するデータ</param>
		private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
		{
			if (FormState)
			{
				// The checks run for LeftButtonUpOrDoubleClick, RightButtonUpOrDoubleClick,
				// MiddleButtonUpOrDoubleClick, then X buttons, and only the first whose bits
				// overlap NotifyIconEventFlag is tested against e.Button; clicks matching a later
				// group are then ignored.
				if ((NotifyIconEventFlag & NotifyIconEventFlag.LeftButtonUpOrDoubleClick) > 0)
				{
					if ((e.Button & MouseButtons.Left) > 0)
					{
						OnKeyPressed();
					}
				}
				else if ((NotifyIconEventFlag & NotifyIconEventFlag.RightButtonUpOrDoubleClick) > 0)
				{
					if ((e.Button & MouseButtons.Right) > 0)
					{
						OnKeyPressed();
					}
				}
				else if ((NotifyIconEventFlag & NotifyIconEventFlag.MiddleButtonUpOrDoubleClick) > 0)
				{
					if ((e.Button & MouseButtons.Middle) > 0)
					{
						OnKeyPressed();
					}
				}
				else
				{
					// X buttons are handled here only without the hook; otherwise WndProc raises
					// KeyPressed for them.
					if (_notifyIconListenerWindow == null)
					{
						if ((NotifyIconEventFlag & NotifyIconEventFlag.XButton1UpDoubleClick) > 0)
						{
							if ((e.Button & MouseButtons.XButton1) > 0)
							{
								OnKeyPressed();
							}
						}
						else if ((NotifyIconEventFlag & NotifyIconEventFlag.XButton2UpDoubleClick) > 0)
						{
							if ((e.Button & MouseButtons.XButton2) > 0)
							{
								OnKeyPressed();
							}
						}
					}
				}
			}
		}

		public override string KeyListenerParam
		{
			get
			{
				// The parameter is the flag enum's name text.
				return NotifyIconEventFlag.ToString();
			}
		}
		#region Disposedイベントを実装するためのコード

		public event EventHandler Disposed;

		private void OnDisposed()
		{
			// Subscribers are cleared after raising, so Disposed fires at most once.
			if (Disposed != null)
			{
				Disposed(this, new EventArgs());
				Disposed = null;
			}
		}
		#endregion
	}
}
