/*
 * Wraps one capture and one player, both built with the same synchronizing object. The shared
 * volume, output device and history limit are written to both on set but read back from the
 * capture only. Also declares the play-mode enum and the flag set of model states, where Timer
 * masks the three timer bits.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace RokuonsanCore
{
	public enum RokuonsanPlayMode
	{
		DefaultPlay,
		External,
		RecordingPlay,
	}
	[System.Flags]
	public enum RokuonsanModelStateType
	{
		Standby = 0,
		Preview = 1,
		Recording = 2,
		SuspendTimer = 4,
		StartTimer = 8,
		StopTimer = 16,
		/// <summary>
		/// Test for any timer bit with (state &amp; Timer) != 0; Standby is zero, so a bitwise AND
		/// cannot detect it.
		/// </summary>
		Timer = SuspendTimer | StartTimer | StopTimer,
	}

	/// <summary>
	/// 録音さんのモデルです。録音 (Capture) と再生 (Player) をまとめ、
	/// 両方に共通する設定 (音量・出力デバイス・履歴の最大数) を両方に反映します。
	/// </summary>
	public class RokuonsanModel : IDisposable
	{
		private RokuonsanCapture _capture;
		private RokuonsanPlayer _player;

		/// <summary>録音・視聴を取得します。</summary>
		public RokuonsanCapture Capture
		{
			get { return _capture; }
		}

		/// <summary>再生を取得します。</summary>
		public RokuonsanPlayer Player
		{
			get { return _player; }
		}

		/// <summary>音量(0~100)を取得または設定します。</summary>
		public int Volume
		{
			// Reads the capture only, so a volume set directly on the player is not reflected
			// here.
			get { return _capture.Volume; }
			set
			{
				_capture.Volume = value;
				_player.Volume = value;
			}
		}

		/// <summary>出力デバイスを取得または設定します。null は既定のデバイスです。</summary>
		public string OutputDevice
		{
			get { return _capture.OutputDevice; }
			set
			{
				_capture.OutputDevice = value;
				_player.OutputDevice = value;
			}
		}

		/// <summary>録音・再生履歴の最大数を取得または設定します。</summary>
		public int MaxLogCount
		{
			get { return _capture.MaxLogCount; }
			set
			{
				_capture.MaxLogCount = value;
				_player.MaxLogCount = value;
			}
		}

		/// <param name="synchronizingObject">イベントの呼び出しを同期するオブジェクト</param>
		public RokuonsanModel(ISynchronizeInvoke synchronizingObject)
		{
			// A null synchronizer is refused before either part is built.
			if (synchronizingObject == null) throw new ArgumentNullException("synchronizingObject");

			_capture = new RokuonsanCapture(synchronizingObject);
			_player = new RokuonsanPlayer(synchronizingObject);
		}

		public void Dispose()
		{
			_player.Dispose();
			_capture.Dispose();
		}
	}
}
