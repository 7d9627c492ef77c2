/*
 * Turns mouse actions on a tray icon into key listeners, keeping the chosen mouse events and form
 * condition as one text parameter. The base class holds the events the icon may react to and the
 * form. It writes the selection to and reads it from Param, and edits it with
 * NotifyIconListenerDialog, which offers only the allowed events. The concrete plugin adds the
 * NotifyIcon. Its CreateKeyListener refuses to build a listener unless the selection overlaps the
 * allowed events, then hands the icon, events, form and condition to NotifyIconListener.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// NotifyIconでの操作を扱うKeyListenerプラグインの抽象クラスです。
	/// Paramは"NotifyIconEventFlag[,NotifyIconEventFormFlag]"の形です。
	/// </summary>
	public abstract class BaseNotifyIconListenerPlugin : IKeyListenerPlugin
	{
		/// <summary>許可するNotifyIconEventFlagを取得します</summary>
		public NotifyIconEventFlag AllowNotifyIconEventFlag { get; private set; }
		/// <summary>反応するNotifyIconEventFlagを取得または設定します</summary>
		public NotifyIconEventFlag NotifyIconEventFlag { get; set; }
		/// <summary>反応するFormの状態を取得または設定します</summary>
		public NotifyIconEventFormFlag NotifyIconEventFormFlag { get; set; }
		/// <summary>Formを取得します</summary>
		public Form Form { get; private set; }

		protected BaseNotifyIconListenerPlugin(NotifyIconEventFlag allowFlag, Form form)
		{
			AllowNotifyIconEventFlag = allowFlag;
			Form = form;
		}

		public abstract string Name { get; }
		public abstract string Description { get; }
		public abstract Guid Guid { get; }
		public abstract IKeyListener CreateKeyListener();

		public virtual string Param
		{
			get
			{
				// Always is left out of the text, so WheelUp with Always gives "WheelUp", and
				// WheelUp with Visible gives "WheelUp,Visible".
				return NotifyIconEventFormFlag == NotifyIconEventFormFlag.Always ? NotifyIconEventFlag.ToString() : NotifyIconEventFlag.ToString() + "," + NotifyIconEventFormFlag.ToString();
			}
			set
			{
				// 解釈できない部分は既定値 (None, Always) になる
				NotifyIconEventFlag = NotifyIconEventFlag.None;
				NotifyIconEventFormFlag = NotifyIconEventFormFlag.Always;
				if (string.IsNullOrEmpty(value)) return;
				// The ',' split gives the event part and an optional form condition. Inside the
				// event part, '|' separates several flags and is turned into the ',' that
				// Enum.Parse expects, so "WheelUp|WheelDown,Active" selects both wheel events
				// while the form is active.
				string[] param = value.Split(',');
				// If the event part does not parse, ArgumentException skips the condition too. If
				// only the condition is bad, the parsed events are kept and the condition stays
				// Always.
				try
				{
					NotifyIconEventFlag = (NotifyIconEventFlag)Enum.Parse(typeof(NotifyIconEventFlag), param[0].Replace('|', ','));
					if (param.Length > 1) NotifyIconEventFormFlag = (NotifyIconEventFormFlag)Enum.Parse(typeof(NotifyIconEventFormFlag), param[1]);
				}
				catch (ArgumentException) { }
			}
		}

		public virtual DialogResult ShowEditParamDialog(IWin32Window parent)
		{
			// The dialog lists only events within AllowNotifyIconEventFlag, and the using block
			// disposes it on every path.
			using (NotifyIconListenerDialog dialog = new NotifyIconListenerDialog(AllowNotifyIconEventFlag))
			{
				dialog.NotifyIconEventFlag = NotifyIconEventFlag;
				dialog.NotifyIconEventFormFlag = NotifyIconEventFormFlag;
				// The plugin's settings change only on OK; any other result leaves them as they
				// were and reports Cancel.
				if (dialog.ShowDialog(parent) == DialogResult.OK)
				{
					NotifyIconEventFlag = dialog.NotifyIconEventFlag;
					NotifyIconEventFormFlag = dialog.NotifyIconEventFormFlag;
					return DialogResult.OK;
				}
			}
			return DialogResult.Cancel;
		}
	}

	/// <summary>
	/// アプリケーションのNotifyIconでの操作を扱うKeyListenerプラグインです。
	/// </summary>
	[Guid("6E0B7C52-4F3A-4C1D-9D2B-8B1E5A7F3C20")]
	public class NotifyIconListenerPlugin : BaseNotifyIconListenerPlugin
	{
		/// <summary>NotifyIconを取得します</summary>
		public NotifyIcon NotifyIcon { get; private set; }

		public NotifyIconListenerPlugin(NotifyIcon notifyIcon, Form form)
			: base(NotifyIconEventFlag.Full, form)
		{
			if (notifyIcon == null) throw new ArgumentNullException("notifyIcon");
			NotifyIcon = notifyIcon;
		}

		public static Guid ListenerPluginGuid
		{
			// Type.GUID returns the value of the class's GuidAttribute, so the ID is the same for
			// every instance and every run.
			get { return typeof(NotifyIconListenerPlugin).GUID; }
		}

		public override string Name
		{
			get { return "タスクトレイ"; }
		}

		public override string Description
		{
			get { return "タスクトレイアイコンのマウス操作をサポートします。"; }
		}

		public override Guid Guid
		{
			get { return ListenerPluginGuid; }
		}

		public override IKeyListener CreateKeyListener()
		{
			// A None selection, or one made only of bits outside the allowed set, ANDs to zero and
			// throws. Here the allowed set is Full, so any value holding one of the twelve defined
			// event bits passes.
			if ((NotifyIconEventFlag & AllowNotifyIconEventFlag) == 0)
			{
				throw new KeyListenerException("NotifyIconEventFlagによってイベント生成が出来ません。");
			}
			return new NotifyIconListener(NotifyIcon, NotifyIconEventFlag, Form, NotifyIconEventFormFlag);
		}
	}
}
