using System;
using System.Collections.Generic;

namespace RokuonsanCore {
	/// <summary>
	/// チューナーの実装の抽象クラス。
	/// </summary>
	internal abstract class CTuner : ITuner {
		public CTuner() { }

		/// <summary>
		/// チューニング範囲の先頭からのインデックスを取得または設定する。
		/// </summary>
		public override int ChannelIndex {
			get {
				// The index is (Channel - MinChannel) / TuningGranularity; for example, MinChannel
				// 13, granularity 1 and Channel 20 give index 7.
				int c = this.ChannelToChannelIndex(this.Channel);
				return c;
			}
			set {
				// This is the inverse of the getter: index 7 with granularity 6 and MinChannel 13
				// sets Channel to 55.
				this.Channel = this.ChannelIndexToChannel(value);
			}
		}

		/// <summary>
		/// チューニング範囲の先頭からの最大ーインデックスを取得する。
		/// </summary>
		public override int MaxChannelIndex {
			get {
				// MaxChannel goes through the same conversion, so the valid indexes run from 0 to
				// this value.
				int c = this.ChannelToChannelIndex(this.MaxChannel);
				return c;
			}
		}

		/// <summary>
		/// チューニングインデックスからチャンネル番号に変換する。
		/// </summary>
		/// <param name="value">チューニングインデックスを指定する。</param>
		/// <returns>チャンネル番号が返る。</returns>
		private int ChannelIndexToChannel(int value) {
			int c = value * this.TuningGranularity + this.MinChannel;
			return c;
		}

		/// <summary>
		/// チャンネル番号からチューニングインデックスに変換する。
		/// </summary>
		/// <param name="channel">チャンネル番号を指定する。</param>
		/// <returns>チューニングインデックスが返る。</returns>
		private int ChannelToChannelIndex(int channel) {
			int c;
			// A granularity of zero would divide by zero, so every channel maps to index 0
			// instead.
			if(this.TuningGranularity == 0) {
				c = 0;
			} else {
				// Integer division drops any remainder, so a channel between steps maps to the
				// lower index: MinChannel 76000, granularity 100 and channel 76250 give 2.
				c = (channel - this.MinChannel) / this.TuningGranularity;
			}
			return c;
		}

		/// <summary>
		/// 現在のチューニング空間で自動チューニングを呼び出す。
		/// </summary>
		/// <returns>信号を受信できたチャンネルと信号強度の一覧が返る。</returns>
		public override ITuner.TunerSignal[] AutoTuning() {
			float s;
			uint ui;
			uint i;
			bool passUnderZero;
			List<ITuner.TunerSignal> sig = null;
			sig = new List<ITuner.TunerSignal>();

			// auto tuning
			passUnderZero = true;
			s = -1.0f;
			// Frequency tuners step from MinChannel to MaxChannel by TuningGranularity, while
			// channel-number tuners step by one.
			if(this.IsFrequency) {
				uint o, a;
				i = (uint)this.MinChannel;
				a = (uint)this.MaxChannel;
				o = (uint)this.TuningGranularity;
				for(ui = i; ui <= a; ui += o) {
					// Setting Channel retunes before SignalStrength is read, so each reading
					// belongs to that step.
					this.Channel = (int)ui;
					if(this.SignalStrength > 0.0) {
						// Strength is copied into s only until a read below zero clears
						// passUnderZero, and later entries reuse the last s.
						if(passUnderZero) {
							s = (float)this.SignalStrength;
							if(s < 0.0f) {
								passUnderZero = false;
							}
						}
						sig.Add(new ITuner.TunerSignal((int)ui, s));
					}
				}
			} else {
				uint u, v;
				u = (uint)this.MinChannel;
				v = (uint)this.MaxChannel;
				for(i = u; i <= v; i++) {
					this.Channel = (int)i;
					if(this.SignalStrength > 0.0) {
						if(passUnderZero) {
							s = (float)this.SignalStrength;
							if(s < 0.0f) {
								passUnderZero = false;
							}
						}
						sig.Add(new ITuner.TunerSignal((int)i, s));
					}
				}
			}
			// If no channel reports a positive strength, the result is an empty array.
			return sig.ToArray();
		}

		/// <summary>
		/// プロファイルを保存する。
		/// </summary>
		/// <param name="profile">プロファイルクラスを指定する。</param>
		public override void SaveProfile(ProfileSetting profile) {
			if(profile == null) {
				throw new ArgumentNullException("profile");
			}
		}

		/// <summary>
		/// プロファイルを読み込む。
		/// </summary>
		/// <param name="profile">プロファイルを指定する。</param>
		public override void LoadProfile(ProfileSetting profile) {
			if(profile == null) {
				throw new ArgumentNullException("profile");
			}
		}
	}
}
