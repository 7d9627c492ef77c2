/*
 * Edits the compressor settings registered on a RokuonsanCapture, and the one selected on a
 * RokuonsanDevice, through one tab per encoder kind: ACM WAVE, ACM MP3, WMA, LAME MP3, an external
 * pipe command and uncompressed WAVE. On load it fills the codec and option lists and reads the
 * LAME version, then shows the device's current setting through CurrentCompressor, which picks the
 * matching tab and fills its controls via SetCompressor. Format pickers store raw format byte
 * arrays in fields, and OnUpdateControl redraws every summary label from those fields. Save builds
 * a setting from the visible tab with CreateProfile and adds it or replaces one with the same
 * title; Delete removes the device's current setting and selects a neighbour.
 */
namespace Rokuonsan
{
	/// <summary>コンプレッサの詳細設定を行うダイアログボックスです。</summary>
	public partial class CompressorDialog : System.Windows.Forms.Form
	{
		#region フィールド
		/// <summary>現在選択中のプロファイル。
		/// </summary>
		private RokuonsanCore.CompressorSetting _currentCompressor;
		/// <summary>デバイスモニタの一覧。
		/// </summary>
		private System.ComponentModel.BindingList<RokuonsanCore.DeviceMoniker> _deviceMonikerList;
		/// <summary>
		/// Has no Click handler; its DialogResult only closes the dialog, and the registered
		/// settings change only through button_Save and button_Delete.
		/// </summary>
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Delete;
		private DorteRa.Controls.FormTextBox textBox_Title;
		/// <summary>RokuonsanCapture
		/// </summary>
		private RokuonsanCore.RokuonsanCapture _capture;
		/// <summary>RokuonsanDevice
		/// </summary>
		private RokuonsanCore.RokuonsanDevice _device;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button_MP3Stream;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button button_RIFFStream2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox_RIFFFormat;
		/// <summary>
		/// Format byte arrays picked through StreamConfigSettingDialog or copied from a loaded
		/// setting; null means none chosen, and CreateProfile rejects a null or empty output
		/// format.
		/// </summary>
		private byte[] _riffInputFormat;
		private byte[] _riffFormat;
		private byte[] _mp3InputFormat;
		private byte[] _mp3Format;
		private System.Windows.Forms.Label label_RIFF;
		private System.Windows.Forms.Label label_MP3;
		private System.Windows.Forms.ComboBox comboBox_Code;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox_ID3Version;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label_WMA;
		private System.Windows.Forms.Button button_WMASetting;
		private System.Windows.Forms.ComboBox comboBox_WMA_Format;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label_MP3Input;
		private System.Windows.Forms.Button button_MP3Input;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label_RIFFInput;
		private System.Windows.Forms.Button button_RIFFInput;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.ComboBox comboBox_LameBitrate;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboBox_LameID3Version;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox comboBox_LameCode;
		private System.Windows.Forms.ComboBox comboBox_LameStereoMode;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label_Lame;
		private System.Windows.Forms.TabPage tabPage5;
		private DorteRa.Controls.FileNameTextBox textBox_Pipe_Extension;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox textBox_Pipe_Command;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button button_Pipe_Macro;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.ComboBox comboBox_Pipe_Mode;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button button_Save;
		private System.ComponentModel.Container components;
		#endregion
		#region 特殊メソッド
		#region コンストラクタ
		/// <summary>
		/// Takes the capture whose setting list is edited and the device whose current setting is
		/// shown and replaced; both are required.
		/// </summary>
		public CompressorDialog( RokuonsanCore.RokuonsanCapture capture, RokuonsanCore.RokuonsanDevice device )
		{
			this._capture = capture;
			this._device = device;

			// Set to true only after every step below succeeds, so the finally block can tell a
			// normal exit from an exception.
			bool __flg__ = false;
			try
			{
				//
				// Required for Windows Form Designer support
				//
				if ( capture == null )
				{	throw new System.ArgumentNullException("capture");	}
				if ( device == null )
				{	throw new System.ArgumentNullException("device");	}

				InitializeComponent();
				this._deviceMonikerList = new System.ComponentModel.BindingList<RokuonsanCore.DeviceMoniker>();

				__flg__ = true;
			}
			finally
			{
				// On failure (including the null-argument checks) the partly built form is
				// released with base.Dispose, which skips DisposeResources and ReleaseDevice.
				if ( __flg__ == false )
				{
					//
					// メソッドを抜けるときに、例外が発生した場合はリソースの解放を行う。
					//
					base.Dispose( true );
				}
			}
			return;
		}
		// 以下本来のコンストラクタ
		public CompressorDialog() 
		{
			// Runs only InitializeComponent under the same dispose-on-failure guard; _capture,
			// _device and the moniker list stay null here.
			bool __flg__ = false;
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				__flg__ = true;
			}
			finally
			{
				if ( __flg__ == false )
				{
					//
					// メソッドを抜けるときに、例外が発生した場合はリソースの解放を行う。
					//
					base.Dispose( true );
				}
			}
			return;
		}
		#endregion
		#region デストラクタ
		/// <summary>
		/// リソースを破棄するデストラクタです。
		/// </summary>
		private void DisposeResources() 
		{
			// Called only from Dispose(true); frees designer components first, then the WMA handle
			// and codec monikers.
			if( components != null )
			{
				components.Dispose();
			}
			this.ReleaseDevice();
			return;
		}
		#endregion
		#endregion
		#region プロパティ
		#region 制御客用プロパティ
		/// <summary>選択済みのデバイスモニタ一覧を取得します。
		/// </summary>
		private System.ComponentModel.BindingList<RokuonsanCore.DeviceMoniker> DeviceMonikerList
		{
			get
			{
				System.ComponentModel.BindingList<RokuonsanCore.DeviceMoniker> __ret__;
				__ret__ = this._deviceMonikerList;
				return __ret__;
			}
		}
		/// <summary>選択済み、ダイアログで作成したコンプレッサを取得やアプリケーション側から
		/// の初期コンプレッサの設定を行います。</summary>
		public System.Object CurrentCompressor
		{
			// Returns the setting last assigned through the setter; a setting built by button_Save
			// goes to Device.CurrentCompressorSetting and does not change this value.
			get
			{
				System.Object __self__;
				__self__ = this._currentCompressor;
				return __self__;
			}
			set
			{
				RokuonsanCore.CompressorSetting	__value__;
				// Anything that is not a CompressorSetting becomes null, which clears nothing in
				// the controls but still refreshes the labels.
				__value__ = value as RokuonsanCore.CompressorSetting;

				// Assigning the same instance again does nothing; null or a different instance is
				// stored and shown. For example, assigning setting A twice calls SetCompressor
				// only once.
				if( ( __value__ == null )
					|| ( this._currentCompressor != __value__ ) )
				{
					this._currentCompressor = __value__;
					this.SetCompressor( __value__ );
				}
				return;
			}
		}
		/// <summary>RokuonsanCapture
		/// </summary>
		public RokuonsanCore.RokuonsanCapture Capture
		{
			get
			{
				RokuonsanCore.RokuonsanCapture __ret__;
				__ret__ = this._capture;
				return __ret__;
			}
		}
		/// <summary>RokuonsanDevice
		/// </summary>
		public RokuonsanCore.RokuonsanDevice Device
		{
			get
			{
				RokuonsanCore.RokuonsanDevice __ret__;
				__ret__ = this._device;
				return __ret__;
			}
		}
		#endregion
		#endregion
		#region メソッド
		#region アプリケーション用メソッド
		/// <summary>
		/// Disposes the WMA handle and nulls it, then disposes every codec moniker; the monikers
		/// stay in the list afterwards.
		/// </summary>
		private void ReleaseDevice()
		{
			if ( _wmaProfile != null )
			{
				_wmaProfile.Dispose();
				_wmaProfile	= null;
			}
			// ACMコーデックのモニカ
			if ( this._deviceMonikerList != null )
			{
				foreach ( RokuonsanCore.DeviceMoniker each in this._deviceMonikerList )
				{
					each.Dispose();
				}
			}
		}

		#region Control: CompressorDialog
		/// <summary>
		/// The order matters: the moniker list is filled before it becomes the combo box data
		/// source, and the defaults are set before CurrentCompressor so a loaded setting overrides
		/// them.
		/// </summary>
		private void CompressorDialog_Load( object sender, System.EventArgs e )
		{
			// ACMコーデック
			foreach ( RokuonsanCore.DeviceMoniker each in RokuonsanCore.DeviceMoniker.GetDevices( RokuonsanCore.DeviceMoniker.AudioCompressorCategory ) )
			{
				this.DeviceMonikerList.Add( each );
			}
			// Binding after the loop makes the combo box show every ACM compressor found.
			this.comboBox_RIFFFormat.DataSource = this.DeviceMonikerList;
			// LAMEのビットレート(MPEG-1 Layer III)と既定値
			foreach ( System.Int32 each in new System.Int32[] { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 } )
			{
				// Items are boxed Int32 values, so SelectedItem can be set and read back as an
				// Int32 bitrate.
				this.comboBox_LameBitrate.Items.Add( each );
			}
			RokuonsanCore.LameCompressorSetting __lame__ = new RokuonsanCore.LameCompressorSetting();
			// A fresh LameCompressorSetting supplies the default bitrate, stereo mode and ID3
			// version; its enum values are used directly as combo box positions.
			this.comboBox_LameBitrate.SelectedItem = __lame__.Bitrate;
			this.comboBox_LameStereoMode.SelectedIndex = (int)__lame__.Stereo;
			this.comboBox_LameID3Version.SelectedIndex = (int)__lame__.Version;
			// Setting the index raises comboBox_ID3Version_SelectedIndexChanged, which fills
			// comboBox_Code with the encodings allowed for that version.
			this.comboBox_ID3Version.SelectedIndex = (int)RokuonsanCore.AudioTag.ID3Version.ID3V2_3;
			this.comboBox_Pipe_Mode.SelectedIndex = (int)RokuonsanCore.PipeCompressorSetting.WaveHeaderMode.SizeZero;
			// LAMEのバージョン
			try
			{
				// The library is resolved on the first call, so a missing library shows up here as
				// DllNotFoundException and leaves _lameVersion null, which OnUpdateControl turns
				// into the not-installed message.
				this._lameVersion = "LAME " + System.Runtime.InteropServices.Marshal.PtrToStringAnsi( get_lame_version() );
			}
			catch ( System.DllNotFoundException )
			{
				this._lameVersion = null;
			}
			// Binds the profile list box to the capture's registered settings, the same list that
			// button_Save and button_Delete edit.
			this.listBox_Profile.DataSource = this.Capture.CompressorSettingList;
			// デバイスの現在のコンプレッサを表示する
			this.CurrentCompressor = this.Device.CurrentCompressorSetting;
		}
		/// <summary>
		/// Native entry point returning a pointer to an ANSI version string, read with
		/// Marshal.PtrToStringAnsi.
		/// </summary>
		[System.Runtime.InteropServices.DllImport( "libmp3lame.so.0" )]
		private static extern System.IntPtr get_lame_version();
		#endregion

		/// <summary>コンプレッサの内容をコントロールに表示します。</summary>
		private void SetCompressor( RokuonsanCore.CompressorSetting compressor )
		{
			// With a null setting the title and the selected tab are left as they are, and only
			// the labels are refreshed.
			if ( compressor != null )
			{
				this.textBox_Title.Text = compressor.Title;
			}
			// The tab index chosen in each branch must match the case numbers in CreateProfile: 0
			// ACM WAVE, 1 ACM MP3, 2 WMA, 3 LAME, 4 pipe, 5 uncompressed WAVE.
			if ( compressor is RokuonsanCore.RIFFCompressorSetting )
			{
				RokuonsanCore.RIFFCompressorSetting __riff__ = (RokuonsanCore.RIFFCompressorSetting)compressor;
				this.tabControl1.SelectedIndex = 0;
				// Clearing first leaves no codec selected when no moniker's DevicePath equals the
				// stored DisplayName; the loop does not break, so the last match wins. Setting
				// SelectedItem in code does not raise SelectionChangeCommitted, so _riffFormat is
				// not cleared here.
				this.comboBox_RIFFFormat.SelectedIndex = -1;
				foreach ( RokuonsanCore.DeviceMoniker each in this.DeviceMonikerList )
				{
					if ( each.DevicePath == __riff__.DisplayName )
					{
						this.comboBox_RIFFFormat.SelectedItem = each;
					}
				}
				this._riffFormat = __riff__.Format;
				this._riffInputFormat = __riff__.InputFormat;
			}
			else if ( compressor is RokuonsanCore.MP3CompressorSetting )
			{
				RokuonsanCore.MP3CompressorSetting __mp3__ = (RokuonsanCore.MP3CompressorSetting)compressor;
				this.tabControl1.SelectedIndex = 1;
				this._mp3Format = __mp3__.Format;
				this._mp3InputFormat = __mp3__.InputFormat;
				// Version must be set before Encoding, because the version change refills
				// comboBox_Code and resets its selection to 0. The encoding index must lie within
				// the refilled list: 2 entries for index 0, 4 for index 1.
				this.comboBox_ID3Version.SelectedIndex = (int)__mp3__.Version;
				this.comboBox_Code.SelectedIndex = (int)__mp3__.Encoding;
			}
			else if ( compressor is RokuonsanCore.WMACompressorSetting )
			{
				this.tabControl1.SelectedIndex = 2;
				this._wmaProfileText = ((RokuonsanCore.WMACompressorSetting)compressor).Profile;
			}
			else if ( compressor is RokuonsanCore.LameCompressorSetting )
			{
				RokuonsanCore.LameCompressorSetting __lame__ = (RokuonsanCore.LameCompressorSetting)compressor;
				this.tabControl1.SelectedIndex = 3;
				this.comboBox_LameBitrate.SelectedItem = __lame__.Bitrate;
				this.comboBox_LameStereoMode.SelectedIndex = (int)__lame__.Stereo;
				// Same ordering as the MP3 branch: the version change refills comboBox_LameCode
				// before the encoding index is applied.
				this.comboBox_LameID3Version.SelectedIndex = (int)__lame__.Version;
				this.comboBox_LameCode.SelectedIndex = (int)__lame__.Encoding;
			}
			else if ( compressor is RokuonsanCore.PipeCompressorSetting )
			{
				RokuonsanCore.PipeCompressorSetting __pipe__ = (RokuonsanCore.PipeCompressorSetting)compressor;
				this.tabControl1.SelectedIndex = 4;
				this.textBox_Pipe_Command.Text = __pipe__.CommandLine;
				this.textBox_Pipe_Extension.Text = __pipe__.FileEextension;
				this.comboBox_Pipe_Mode.SelectedIndex = (int)__pipe__.HeaderMode;
			}
			else if ( compressor is RokuonsanCore.WAVECompressorSetting )
			{
				this.tabControl1.SelectedIndex = 5;
			}
			this.OnUpdateControl();
		}

		/// <summary>選択済みのフォーマット、プロファイル、LAMEのバージョンを表示します。</summary>
		private void OnUpdateControl()
		{
			// Redraws every summary label from the stored fields whichever tab is visible, so any
			// handler that changes a format field calls this afterwards.
			this.label_RIFF.Text = StreamConfigSettingDialog.GetFormatText( this._riffFormat );
			this.label_RIFFInput.Text = StreamConfigSettingDialog.GetFormatText( this._riffInputFormat );
			this.label_MP3.Text = StreamConfigSettingDialog.GetFormatText( this._mp3Format );
			this.label_MP3Input.Text = StreamConfigSettingDialog.GetFormatText( this._mp3InputFormat );
			this.label_WMA.Text = string.IsNullOrEmpty( this._wmaProfileText ) ? "プロファイル指定無し" : this._wmaProfileText;
			this.label_Lame.Text = ( this._lameVersion == null ) ? "lame_enc.dllがインストールされていません。" : this._lameVersion;
			// The output-format button works only with a codec selected; button_RIFFStream2_Click
			// still checks for that case itself.
			this.button_RIFFStream2.Enabled = ( this.comboBox_RIFFFormat.SelectedItem != null );
		}

		/// <summary>デバイスの出力ストリームの形式を StreamConfigSettingDialog で選びます。
		/// キャンセルしたときは null です。</summary>
		private byte[] SelectStreamFormat( string displayName, byte[] inputFormat )
		{
			// The dialog is disposed when the using block ends; the picked format is returned only
			// when the user presses OK.
			using ( StreamConfigSettingDialog __dialog__ = new StreamConfigSettingDialog( displayName, inputFormat ) )
			{
				if ( __dialog__.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
				{
					return __dialog__.Format;
				}
			}
			return null;
		}

		#region Control: button_RIFFInput
		private void button_RIFFInput_Click( object sender, System.EventArgs e )
		{
			// 入力ストリームはキャプチャデバイスの出力形式
			byte[] __format__ = this.SelectStreamFormat( this.Device.CurrentProfileSetting.DisplayName, null );
			if ( __format__ != null )
			{
				this._riffInputFormat = __format__;
				this.OnUpdateControl();
			}
		}
		#endregion
		#region Control: button_RIFFStream2
		private void button_RIFFStream2_Click( object sender, System.EventArgs e )
		{
			// The check is repeated in case the button is used while no codec is selected.
			if ( this.comboBox_RIFFFormat.SelectedItem == null )
			{	throw new RokuonsanFormException( "フィルタが選択されていません。" );	}
			// The output format is chosen for the selected codec's DevicePath, with the chosen
			// input format passed in; a null input format is allowed.
			byte[] __format__ = this.SelectStreamFormat( ((RokuonsanCore.DeviceMoniker)this.comboBox_RIFFFormat.SelectedItem).DevicePath, this._riffInputFormat );
			if ( __format__ != null )
			{
				this._riffFormat = __format__;
				this.OnUpdateControl();
			}
		}
		#endregion
		#region Control: button_MP3Input
		private void button_MP3Input_Click( object sender, System.EventArgs e )
		{
			byte[] __format__ = this.SelectStreamFormat( this.Device.CurrentProfileSetting.DisplayName, null );
			if ( __format__ != null )
			{
				this._mp3InputFormat = __format__;
				this.OnUpdateControl();
			}
		}
		#endregion
		#region Control: button_MP3Stream
		private void button_MP3Stream_Click( object sender, System.EventArgs e )
		{
			// MP3はACMのMPEG Layer-3コーデック
			foreach ( RokuonsanCore.DeviceMoniker each in this.DeviceMonikerList )
			{
				// Uses the first moniker whose Name equals this string exactly (ordinal,
				// case-sensitive) and returns after it whether or not the user confirmed; the
				// exception below is reached only when no moniker matches.
				if ( each.Name == "MPEG Layer-3" )
				{
					byte[] __format__ = this.SelectStreamFormat( each.DevicePath, this._mp3InputFormat );
					if ( __format__ != null )
					{
						this._mp3Format = __format__;
						this.OnUpdateControl();
					}
					return;
				}
			}
			throw new RokuonsanFormException( "MPEG Layer-3のACMコーデックがありません。" );
		}
		#endregion
		#region Control: button_WMASetting
		private unsafe void button_WMASetting_Click( object sender, System.EventArgs e )
		{
			// WMAのプロファイルはWindows Media Formatのプロファイルマネージャのシステムプロファイルから選ぶ
			IWMProfileManager* __manager__;
			// A negative result is treated as failure, so no profile list is built.
			if ( Module1.MyWMCreateProfileManager( &__manager__ ) < 0 )
			{	throw new RokuonsanFormException( "Windows Media Formatがインストールされていないため、WMAのプロファイルを設定出来ません。" );	}
			// The native manager pointer is held by NativePointerHandle for the whole using block,
			// which covers every call made through the wrapper.
			using ( new NativePointerHandle( __manager__ ) )
			{
				MediaHostStub.WMProfileManager __profiles__ = ComCookie.Get<MediaHostStub.WMProfileManager>( __manager__ );
				// Cleared first so repeated clicks do not duplicate entries.
				this.comboBox_WMA_Format.Items.Clear();
				for ( int i = 0; i < __profiles__.SystemProfileCount; ++ i )
				{
					MediaHostStub.WMProfile __profile__ = __profiles__.LoadSystemProfile( i );
					WMAProfileLsitItem __item__ = new WMAProfileLsitItem();
					__item__.Title = __profile__.Name;
					__item__.Bitrate = __profile__.Bitrate;
					// The profile is stored as the string from SaveProfile; that string is what
					// later goes into _wmaProfileText and WMACompressorSetting.Profile.
					__item__.Profile = __profiles__.SaveProfile( __profile__ );
					this.comboBox_WMA_Format.Items.Add( __item__ );
				}
			}
			// Opens the list so the user can pick at once; the pick is handled by
			// comboBox_WMA_Format_SelectionChangeCommitted.
			this.comboBox_WMA_Format.DroppedDown = true;
		}
		#endregion

		#region Control: button_Save
		private void button_Save_Click( object sender, System.EventArgs e )
		{
			// Built before the list is touched, so invalid input throws RokuonsanFormException and
			// changes nothing.
			RokuonsanCore.CompressorSetting __new__ = this.CreateProfile();
			{
				// 上書き？
				int index = 0;
				foreach ( RokuonsanCore.CompressorSetting each in Capture.CompressorSettingList )
				{
					if ( each.Title == this.textBox_Title.Text )
					{
						if ( System.Windows.Forms.DialogResult.OK
							== System.Windows.Forms.MessageBox.Show( this
								, "既に同じタイトルが登録されています。\r\n置き換えますか?"
								, MyMessage.ApplicationVersionTitle
								, System.Windows.Forms.MessageBoxButtons.OKCancel
								, System.Windows.Forms.MessageBoxIcon.Question ) )
						{
							// Replacement also makes the new setting the device's current one.
							this.Capture.CompressorSettingList[index] = __new__;
							this.Device.CurrentCompressorSetting = __new__;
						}
						break;
					}
					++ index;
				}
				// 新規？
				if ( index == Capture.CompressorSettingList.Count )
				{
					this.Capture.CompressorSettingList.Add( __new__ );
					this.Device.CurrentCompressorSetting = __new__;
				}
			}
		}
		#endregion
		#region Control: button_Delete
		private void button_Delete_Click( object sender, System.EventArgs e )
		{
			{
				// Deletes the device's current setting, not the list box selection; nothing
				// happens if it is not in the list.
				int index = this.Capture.CompressorSettingList.IndexOf( this.Device.CurrentCompressorSetting );
				if ( index != -1 )
				{
					this.Capture.CompressorSettingList.RemoveAt( index );
					// Moves the index back onto the list after removal. For example, deleting
					// index 2 of 3 leaves 2 items and index becomes 1; deleting the only item
					// drops index to -1, so the device gets no current setting.
					while ( index >= this.Capture.CompressorSettingList.Count )
					{
						-- index;
					}
					if ( index != -1 )
					{
						this.Device.CurrentCompressorSetting = this.Capture.CompressorSettingList[index];
					}
					else
					{
						this.Device.CurrentCompressorSetting = null;
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Builds a new setting of the kind shown by the visible tab and validates it, throwing
		/// RokuonsanFormException with a message for the user on missing input.
		/// </summary>
		private RokuonsanCore.CompressorSetting CreateProfile()
		{
			RokuonsanCore.CompressorSetting __ret__ = null;
			// Case numbers follow the tab order added in InitializeComponent; any other index,
			// such as -1, reaches the default branch.
			switch ( this.tabControl1.SelectedIndex )
			{
			case 0:
				{
					__ret__ = new RokuonsanCore.RIFFCompressorSetting();
					if ( this.comboBox_RIFFFormat.SelectedItem == null )
					{	throw new RokuonsanFormException( "フィルタが選択されていません。" );	}
					((RokuonsanCore.RIFFCompressorSetting)__ret__).DisplayName = ((RokuonsanCore.DeviceMoniker)this.comboBox_RIFFFormat.SelectedItem).DevicePath;
					if ( ( this._riffFormat == null ) || ( this._riffFormat.Length == 0 ) )
					{	throw new RokuonsanFormException( "フォーマットが選択されていません。" );	}
					((RokuonsanCore.RIFFCompressorSetting)__ret__).Format = this._riffFormat;
					((RokuonsanCore.RIFFCompressorSetting)__ret__).InputFormat = this._riffInputFormat;
				}
				break;
			case 1:
				{
					__ret__ = new RokuonsanCore.MP3CompressorSetting();
					if ( ( this._mp3Format == null ) || ( this._mp3Format.Length == 0 ) )
					{	throw new RokuonsanFormException( "フォーマットが選択されていません。" );	}
					((RokuonsanCore.MP3CompressorSetting)__ret__).Format = this._mp3Format;
					((RokuonsanCore.MP3CompressorSetting)__ret__).InputFormat = this._mp3InputFormat;
					((RokuonsanCore.MP3CompressorSetting)__ret__).Version = (RokuonsanCore.AudioTag.ID3Version)this.comboBox_ID3Version.SelectedIndex;
					((RokuonsanCore.MP3CompressorSetting)__ret__).Encoding = (RokuonsanCore.AudioTag.ID3Encoding)this.comboBox_Code.SelectedIndex;
				}
				break;
			case 2:
				{
					__ret__ = new RokuonsanCore.WMACompressorSetting();
					if ( string.IsNullOrEmpty( this._wmaProfileText ) )
					{	throw new RokuonsanFormException( "プロファイルが選択されていません。" );	}
					((RokuonsanCore.WMACompressorSetting)__ret__).Profile = this._wmaProfileText;
				}
				break;
			case 3:
				{
					__ret__ = new RokuonsanCore.LameCompressorSetting();
					((RokuonsanCore.LameCompressorSetting)__ret__).Bitrate = (System.Int32)this.comboBox_LameBitrate.SelectedItem;
					((RokuonsanCore.LameCompressorSetting)__ret__).Stereo = (RokuonsanCore.LameCompressorSetting.StereoMode)this.comboBox_LameStereoMode.SelectedIndex;
					((RokuonsanCore.LameCompressorSetting)__ret__).Version = (RokuonsanCore.AudioTag.ID3Version)this.comboBox_LameID3Version.SelectedIndex;
					((RokuonsanCore.LameCompressorSetting)__ret__).Encoding = (RokuonsanCore.AudioTag.ID3Encoding)this.comboBox_LameCode.SelectedIndex;
				}
				break;
			case 4:
				{
					__ret__ = new RokuonsanCore.PipeCompressorSetting();
					if ( string.IsNullOrEmpty( this.textBox_Pipe_Command.Text ) )
					{	throw new RokuonsanFormException( "コマンドが設定されていません。" );	}
					((RokuonsanCore.PipeCompressorSetting)__ret__).CommandLine = this.textBox_Pipe_Command.Text;
					if ( string.IsNullOrEmpty( this.textBox_Pipe_Extension.Text ) )
					{	throw new RokuonsanFormException( "拡張子が設定されていません。" );	}
					((RokuonsanCore.PipeCompressorSetting)__ret__).FileEextension = this.textBox_Pipe_Extension.Text;
					((RokuonsanCore.PipeCompressorSetting)__ret__).HeaderMode = (RokuonsanCore.PipeCompressorSetting.WaveHeaderMode)this.comboBox_Pipe_Mode.SelectedIndex;
				}
				break;
			case 5:
				{
					__ret__ = new RokuonsanCore.WAVECompressorSetting();
				}
				break;
			default:
				{	throw new System.Exception( "tabControl1->SelectedIndexの値が異常です" );	}
			}
			// The title is checked after the tab-specific checks, so a missing format or command
			// is reported before a missing title.
			if ( string.IsNullOrEmpty( this.textBox_Title.Text ) )
			{	throw new RokuonsanFormException( "タイトルが入力されていません。" );	}
			__ret__.Title = this.textBox_Title.Text;
			return __ret__;
		}
		#endregion
		#region アプリケーション用ターミネート
		/// <summary>
		/// アンマネージ リソースを解放し、オプションでマネージ リソースも解放します。
		/// </summary>
		/// <param name="disposing">マネージ リソースとアンマネージ リソースの両方を解放する場合は true。
		/// アンマネージ リソースだけを解放する場合は false。</param>
		protected override void Dispose( System.Boolean disposing )
		{
			// The finally block ensures the base form is disposed even if releasing the monikers
			// or WMA handle throws.
			if( disposing == true )
			{
				try
				{
					this.DisposeResources();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
			return;
		}
		#endregion
		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Delete = new System.Windows.Forms.Button();
			this.textBox_Title = new DorteRa.Controls.FormTextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.label_MP3Input = new System.Windows.Forms.Label();
			this.button_MP3Input = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBox_ID3Version = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox_Code = new System.Windows.Forms.ComboBox();
			this.label_MP3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button_MP3Stream = new System.Windows.Forms.Button();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.label_RIFFInput = new System.Windows.Forms.Label();
			this.button_RIFFInput = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label_RIFF = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox_RIFFFormat = new System.Windows.Forms.ComboBox();
			this.button_RIFFStream2 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label8 = new System.Windows.Forms.Label();
			this.button_WMASetting = new System.Windows.Forms.Button();
			this.comboBox_WMA_Format = new System.Windows.Forms.ComboBox();
			this.label_WMA = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.label_Lame = new System.Windows.Forms.Label();
			this.comboBox_LameStereoMode = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.comboBox_LameID3Version = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.comboBox_LameCode = new System.Windows.Forms.ComboBox();
			this.comboBox_LameBitrate = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.comboBox_Pipe_Mode = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.button_Pipe_Macro = new System.Windows.Forms.Button();
			this.textBox_Pipe_Extension = new DorteRa.Controls.FileNameTextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.textBox_Pipe_Command = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.listBox_Profile = new System.Windows.Forms.ListBox();
			this.button_Save = new System.Windows.Forms.Button();
			this.tabPage2.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(856, 308);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Delete
			// 
			this.button_Delete.Location = new System.Drawing.Point(93, 37);
			this.button_Delete.Name = "button_Delete";
			this.button_Delete.Size = new System.Drawing.Size(75, 23);
			this.button_Delete.TabIndex = 2;
			this.button_Delete.Text = "削除";
			this.button_Delete.UseVisualStyleBackColor = true;
			this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
			// 
			// textBox_Title
			// 
			this.textBox_Title.Location = new System.Drawing.Point(12, 12);
			this.textBox_Title.Name = "textBox_Title";
			this.textBox_Title.Size = new System.Drawing.Size(156, 19);
			this.textBox_Title.TabIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.label_MP3Input);
			this.tabPage2.Controls.Add(this.button_MP3Input);
			this.tabPage2.Controls.Add(this.label9);
			this.tabPage2.Controls.Add(this.comboBox_ID3Version);
			this.tabPage2.Controls.Add(this.label6);
			this.tabPage2.Controls.Add(this.label5);
			this.tabPage2.Controls.Add(this.comboBox_Code);
			this.tabPage2.Controls.Add(this.label_MP3);
			this.tabPage2.Controls.Add(this.label2);
			this.tabPage2.Controls.Add(this.button_MP3Stream);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(749, 265);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "MP3(ACM)";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// label_MP3Input
			// 
			this.label_MP3Input.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_MP3Input.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_MP3Input.Location = new System.Drawing.Point(219, 9);
			this.label_MP3Input.Name = "label_MP3Input";
			this.label_MP3Input.Size = new System.Drawing.Size(524, 14);
			this.label_MP3Input.TabIndex = 10;
			this.label_MP3Input.Text = "フォーマット指定なし";
			// 
			// button_MP3Input
			// 
			this.button_MP3Input.Location = new System.Drawing.Point(138, 6);
			this.button_MP3Input.Name = "button_MP3Input";
			this.button_MP3Input.Size = new System.Drawing.Size(75, 23);
			this.button_MP3Input.TabIndex = 1;
			this.button_MP3Input.Text = "設定";
			this.button_MP3Input.UseVisualStyleBackColor = true;
			this.button_MP3Input.Click += new System.EventHandler(this.button_MP3Input_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 11);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(73, 12);
			this.label9.TabIndex = 0;
			this.label9.Text = "入力ストリーム";
			// 
			// comboBox_ID3Version
			// 
			this.comboBox_ID3Version.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_ID3Version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_ID3Version.FormattingEnabled = true;
			this.comboBox_ID3Version.Items.AddRange(new object[] {
            "ID3V2.3",
            "ID3V2.4"});
			this.comboBox_ID3Version.Location = new System.Drawing.Point(138, 64);
			this.comboBox_ID3Version.Name = "comboBox_ID3Version";
			this.comboBox_ID3Version.Size = new System.Drawing.Size(311, 20);
			this.comboBox_ID3Version.TabIndex = 6;
			this.comboBox_ID3Version.SelectedIndexChanged += new System.EventHandler(this.comboBox_ID3Version_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 91);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(73, 12);
			this.label6.TabIndex = 7;
			this.label6.Text = "ID3文字コード";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 67);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(61, 12);
			this.label5.TabIndex = 5;
			this.label5.Text = "ID3Version";
			// 
			// comboBox_Code
			// 
			this.comboBox_Code.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_Code.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Code.FormattingEnabled = true;
			this.comboBox_Code.Location = new System.Drawing.Point(138, 88);
			this.comboBox_Code.Name = "comboBox_Code";
			this.comboBox_Code.Size = new System.Drawing.Size(311, 20);
			this.comboBox_Code.TabIndex = 8;
			// 
			// label_MP3
			// 
			this.label_MP3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_MP3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_MP3.Location = new System.Drawing.Point(219, 38);
			this.label_MP3.Name = "label_MP3";
			this.label_MP3.Size = new System.Drawing.Size(524, 14);
			this.label_MP3.TabIndex = 4;
			this.label_MP3.Text = "フォーマット指定なし";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "出力ストリーム";
			// 
			// button_MP3Stream
			// 
			this.button_MP3Stream.Location = new System.Drawing.Point(138, 35);
			this.button_MP3Stream.Name = "button_MP3Stream";
			this.button_MP3Stream.Size = new System.Drawing.Size(75, 23);
			this.button_MP3Stream.TabIndex = 3;
			this.button_MP3Stream.Text = "設定";
			this.button_MP3Stream.UseVisualStyleBackColor = true;
			this.button_MP3Stream.Click += new System.EventHandler(this.button_MP3Stream_Click);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label_RIFFInput);
			this.tabPage1.Controls.Add(this.button_RIFFInput);
			this.tabPage1.Controls.Add(this.label11);
			this.tabPage1.Controls.Add(this.label_RIFF);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.comboBox_RIFFFormat);
			this.tabPage1.Controls.Add(this.button_RIFFStream2);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(749, 265);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "WAVE(ACM)";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// label_RIFFInput
			// 
			this.label_RIFFInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_RIFFInput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_RIFFInput.Location = new System.Drawing.Point(219, 9);
			this.label_RIFFInput.Name = "label_RIFFInput";
			this.label_RIFFInput.Size = new System.Drawing.Size(524, 14);
			this.label_RIFFInput.TabIndex = 15;
			this.label_RIFFInput.Text = "フォーマット指定なし";
			// 
			// button_RIFFInput
			// 
			this.button_RIFFInput.Location = new System.Drawing.Point(138, 6);
			this.button_RIFFInput.Name = "button_RIFFInput";
			this.button_RIFFInput.Size = new System.Drawing.Size(75, 23);
			this.button_RIFFInput.TabIndex = 14;
			this.button_RIFFInput.Text = "設定";
			this.button_RIFFInput.UseVisualStyleBackColor = true;
			this.button_RIFFInput.Click += new System.EventHandler(this.button_RIFFInput_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 11);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(73, 12);
			this.label11.TabIndex = 13;
			this.label11.Text = "入力ストリーム";
			// 
			// label_RIFF
			// 
			this.label_RIFF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_RIFF.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_RIFF.Location = new System.Drawing.Point(219, 68);
			this.label_RIFF.Name = "label_RIFF";
			this.label_RIFF.Size = new System.Drawing.Size(524, 14);
			this.label_RIFF.TabIndex = 0;
			this.label_RIFF.Text = "フォーマット指定なし";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 38);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(79, 12);
			this.label4.TabIndex = 1;
			this.label4.Text = "出力フォーマット";
			// 
			// comboBox_RIFFFormat
			// 
			this.comboBox_RIFFFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_RIFFFormat.DropDownHeight = 506;
			this.comboBox_RIFFFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_RIFFFormat.FormattingEnabled = true;
			this.comboBox_RIFFFormat.IntegralHeight = false;
			this.comboBox_RIFFFormat.Location = new System.Drawing.Point(138, 35);
			this.comboBox_RIFFFormat.Name = "comboBox_RIFFFormat";
			this.comboBox_RIFFFormat.Size = new System.Drawing.Size(605, 20);
			this.comboBox_RIFFFormat.TabIndex = 2;
			this.comboBox_RIFFFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBox_RIFFFormat_SelectionChangeCommitted);
			this.comboBox_RIFFFormat.SelectedIndexChanged += new System.EventHandler(this.comboBox_RIFFFormat_SelectedIndexChanged);
			// 
			// button_RIFFStream2
			// 
			this.button_RIFFStream2.Location = new System.Drawing.Point(138, 63);
			this.button_RIFFStream2.Name = "button_RIFFStream2";
			this.button_RIFFStream2.Size = new System.Drawing.Size(75, 23);
			this.button_RIFFStream2.TabIndex = 5;
			this.button_RIFFStream2.Text = "設定";
			this.button_RIFFStream2.UseVisualStyleBackColor = true;
			this.button_RIFFStream2.Click += new System.EventHandler(this.button_RIFFStream2_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(73, 12);
			this.label3.TabIndex = 3;
			this.label3.Text = "出力ストリーム";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage6);
			this.tabControl1.Location = new System.Drawing.Point(174, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(757, 290);
			this.tabControl1.TabIndex = 4;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.label8);
			this.tabPage3.Controls.Add(this.button_WMASetting);
			this.tabPage3.Controls.Add(this.comboBox_WMA_Format);
			this.tabPage3.Controls.Add(this.label_WMA);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(749, 265);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "WMA";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 25);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(81, 12);
			this.label8.TabIndex = 4;
			this.label8.Text = "プロファイル設定";
			// 
			// button_WMASetting
			// 
			this.button_WMASetting.Location = new System.Drawing.Point(138, 20);
			this.button_WMASetting.Name = "button_WMASetting";
			this.button_WMASetting.Size = new System.Drawing.Size(75, 23);
			this.button_WMASetting.TabIndex = 3;
			this.button_WMASetting.Text = "設定";
			this.button_WMASetting.UseVisualStyleBackColor = true;
			this.button_WMASetting.Click += new System.EventHandler(this.button_WMASetting_Click);
			// 
			// comboBox_WMA_Format
			// 
			this.comboBox_WMA_Format.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_WMA_Format.FormattingEnabled = true;
			this.comboBox_WMA_Format.Location = new System.Drawing.Point(219, 22);
			this.comboBox_WMA_Format.Name = "comboBox_WMA_Format";
			this.comboBox_WMA_Format.Size = new System.Drawing.Size(320, 20);
			this.comboBox_WMA_Format.TabIndex = 5;
			this.comboBox_WMA_Format.SelectionChangeCommitted += new System.EventHandler(this.comboBox_WMA_Format_SelectionChangeCommitted);
			// 
			// label_WMA
			// 
			this.label_WMA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_WMA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_WMA.Location = new System.Drawing.Point(6, 3);
			this.label_WMA.Name = "label_WMA";
			this.label_WMA.Size = new System.Drawing.Size(737, 14);
			this.label_WMA.TabIndex = 2;
			this.label_WMA.Text = "プロファイル指定無し";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.label_Lame);
			this.tabPage4.Controls.Add(this.comboBox_LameStereoMode);
			this.tabPage4.Controls.Add(this.label14);
			this.tabPage4.Controls.Add(this.comboBox_LameID3Version);
			this.tabPage4.Controls.Add(this.label12);
			this.tabPage4.Controls.Add(this.label13);
			this.tabPage4.Controls.Add(this.comboBox_LameCode);
			this.tabPage4.Controls.Add(this.comboBox_LameBitrate);
			this.tabPage4.Controls.Add(this.label10);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(749, 265);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "MP3(lame_enc.dll)";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// label_Lame
			// 
			this.label_Lame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label_Lame.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_Lame.Location = new System.Drawing.Point(6, 3);
			this.label_Lame.Name = "label_Lame";
			this.label_Lame.Size = new System.Drawing.Size(737, 14);
			this.label_Lame.TabIndex = 0;
			this.label_Lame.Text = "lame_enc.dllがインストールされていません。";
			// 
			// comboBox_LameStereoMode
			// 
			this.comboBox_LameStereoMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_LameStereoMode.FormattingEnabled = true;
			this.comboBox_LameStereoMode.Items.AddRange(new object[] {
            "モノラル",
            "ステレオ",
            "ジョイントステレオ",
            "デュアルチャンネル"});
			this.comboBox_LameStereoMode.Location = new System.Drawing.Point(179, 46);
			this.comboBox_LameStereoMode.Name = "comboBox_LameStereoMode";
			this.comboBox_LameStereoMode.Size = new System.Drawing.Size(132, 20);
			this.comboBox_LameStereoMode.TabIndex = 4;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(6, 49);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(69, 12);
			this.label14.TabIndex = 3;
			this.label14.Text = "ステレオモード";
			// 
			// comboBox_LameID3Version
			// 
			this.comboBox_LameID3Version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_LameID3Version.FormattingEnabled = true;
			this.comboBox_LameID3Version.Items.AddRange(new object[] {
            "ID3V2.3",
            "ID3V2.4"});
			this.comboBox_LameID3Version.Location = new System.Drawing.Point(179, 72);
			this.comboBox_LameID3Version.Name = "comboBox_LameID3Version";
			this.comboBox_LameID3Version.Size = new System.Drawing.Size(132, 20);
			this.comboBox_LameID3Version.TabIndex = 6;
			this.comboBox_LameID3Version.SelectedIndexChanged += new System.EventHandler(this.comboBox_LameID3Version_SelectedIndexChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 101);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(73, 12);
			this.label12.TabIndex = 7;
			this.label12.Text = "ID3文字コード";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(6, 75);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(61, 12);
			this.label13.TabIndex = 5;
			this.label13.Text = "ID3Version";
			// 
			// comboBox_LameCode
			// 
			this.comboBox_LameCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_LameCode.FormattingEnabled = true;
			this.comboBox_LameCode.Location = new System.Drawing.Point(179, 98);
			this.comboBox_LameCode.Name = "comboBox_LameCode";
			this.comboBox_LameCode.Size = new System.Drawing.Size(132, 20);
			this.comboBox_LameCode.TabIndex = 8;
			// 
			// comboBox_LameBitrate
			// 
			this.comboBox_LameBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_LameBitrate.FormattingEnabled = true;
			this.comboBox_LameBitrate.Location = new System.Drawing.Point(179, 20);
			this.comboBox_LameBitrate.Name = "comboBox_LameBitrate";
			this.comboBox_LameBitrate.Size = new System.Drawing.Size(132, 20);
			this.comboBox_LameBitrate.TabIndex = 2;
			this.comboBox_LameBitrate.SelectedIndexChanged += new System.EventHandler(this.comboBox_LameBitrate_SelectedIndexChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(6, 23);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(55, 12);
			this.label10.TabIndex = 1;
			this.label10.Text = "ビットレート";
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.comboBox_Pipe_Mode);
			this.tabPage5.Controls.Add(this.label17);
			this.tabPage5.Controls.Add(this.button_Pipe_Macro);
			this.tabPage5.Controls.Add(this.textBox_Pipe_Extension);
			this.tabPage5.Controls.Add(this.label16);
			this.tabPage5.Controls.Add(this.textBox_Pipe_Command);
			this.tabPage5.Controls.Add(this.label15);
			this.tabPage5.Location = new System.Drawing.Point(4, 21);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(749, 265);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "パイプ";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// comboBox_Pipe_Mode
			// 
			this.comboBox_Pipe_Mode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_Pipe_Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Pipe_Mode.FormattingEnabled = true;
			this.comboBox_Pipe_Mode.Items.AddRange(new object[] {
            "PCMサンプルサイズ0",
            "PCMサンプルサイズMAX(WAVEファイル最大サイズ以上相当の録音は出来ない可能性があります。)",
            "ヘッダ無し"});
			this.comboBox_Pipe_Mode.Location = new System.Drawing.Point(103, 56);
			this.comboBox_Pipe_Mode.Name = "comboBox_Pipe_Mode";
			this.comboBox_Pipe_Mode.Size = new System.Drawing.Size(640, 20);
			this.comboBox_Pipe_Mode.TabIndex = 6;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 59);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(91, 12);
			this.label17.TabIndex = 5;
			this.label17.Text = "WAVEヘッダモード";
			// 
			// button_Pipe_Macro
			// 
			this.button_Pipe_Macro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Pipe_Macro.Location = new System.Drawing.Point(723, 4);
			this.button_Pipe_Macro.Name = "button_Pipe_Macro";
			this.button_Pipe_Macro.Size = new System.Drawing.Size(23, 23);
			this.button_Pipe_Macro.TabIndex = 4;
			this.button_Pipe_Macro.Text = "...";
			this.button_Pipe_Macro.UseVisualStyleBackColor = true;
			this.button_Pipe_Macro.Click += new System.EventHandler(this.button_Pipe_Macro_Click);
			// 
			// textBox_Pipe_Extension
			// 
			this.textBox_Pipe_Extension.Location = new System.Drawing.Point(103, 31);
			this.textBox_Pipe_Extension.MaxLength = 10;
			this.textBox_Pipe_Extension.Name = "textBox_Pipe_Extension";
			this.textBox_Pipe_Extension.Size = new System.Drawing.Size(191, 19);
			this.textBox_Pipe_Extension.TabIndex = 3;
			this.textBox_Pipe_Extension.TextInputMode = DorteRa.Controls.FileNameTextBox.InputMode.Extension;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(6, 34);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(41, 12);
			this.label16.TabIndex = 2;
			this.label16.Text = "拡張子";
			// 
			// textBox_Pipe_Command
			// 
			this.textBox_Pipe_Command.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Pipe_Command.Location = new System.Drawing.Point(103, 6);
			this.textBox_Pipe_Command.Name = "textBox_Pipe_Command";
			this.textBox_Pipe_Command.Size = new System.Drawing.Size(614, 19);
			this.textBox_Pipe_Command.TabIndex = 1;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(6, 9);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(40, 12);
			this.label15.TabIndex = 0;
			this.label15.Text = "コマンド";
			// 
			// tabPage6
			// 
			this.tabPage6.Location = new System.Drawing.Point(4, 21);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage6.Size = new System.Drawing.Size(749, 265);
			this.tabPage6.TabIndex = 5;
			this.tabPage6.Text = "WAVE(無圧縮)";
			this.tabPage6.UseVisualStyleBackColor = true;
			// 
			// listBox_Profile
			// 
			this.listBox_Profile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left)));
			this.listBox_Profile.ItemHeight = 12;
			this.listBox_Profile.Location = new System.Drawing.Point(12, 68);
			this.listBox_Profile.Name = "listBox_Profile";
			this.listBox_Profile.ScrollAlwaysVisible = true;
			this.listBox_Profile.Size = new System.Drawing.Size(156, 232);
			this.listBox_Profile.TabIndex = 3;
			// 
			// button_Save
			// 
			this.button_Save.Location = new System.Drawing.Point(12, 37);
			this.button_Save.Name = "button_Save";
			this.button_Save.Size = new System.Drawing.Size(75, 23);
			this.button_Save.TabIndex = 1;
			this.button_Save.Text = "保存";
			this.button_Save.UseVisualStyleBackColor = true;
			this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
			// 
			// CompressorDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(943, 343);
			this.Controls.Add(this.button_Save);
			this.Controls.Add(this.listBox_Profile);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.textBox_Title);
			this.Controls.Add(this.button_Delete);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompressorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "圧縮プロファイル";
			this.Load += new System.EventHandler(this.CompressorDialog_Load);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Bound in CompressorDialog_Load to Capture.CompressorSettingList.
		/// </summary>
		private System.Windows.Forms.ListBox listBox_Profile;

		#region Control: WMA_profile
		/// <summary>ListBox で表示させる WMAProfile はこのクラスで
		/// あって、WMAProfile クラスそのものではありません。</summary>
		private class WMAProfileLsitItem
		{
			#region フィールド
			/// <summary>
			/// Display name of a system WMA profile.
			/// </summary>
			private System.String _title;
			/// <summary>
			/// Serialized profile text from SaveProfile.
			/// </summary>
			private System.String _profile;
			private System.Int32 _bitrate;
			private System.Byte[] _format;
			#endregion
			#region プロパティ
			public System.String Title
			{
				get
				{
					System.String __self__;
					__self__ = this._title;
					return	__self__;
				}
				set
				{
					if( this._title != value )
					{
						this._title = value;
					}
					return;
				}
			}
			public System.String Profile
			{
				get
				{
					System.String __self__;
					__self__ = this._profile;
					return	__self__;
				}
				set
				{
					if( this._profile != value )
					{
						this._profile = value;
					}
					return;
				}
			}
			public System.Int32 Bitrate
			{
				get
				{
					System.Int32 __self__;
					__self__ = this._bitrate;
					return	__self__;
				}
				set
				{
					if( this._bitrate != value )
					{
						this._bitrate = value;
					}
					return;
				}
			}
			public byte[] Format
			{
				get
				{
					return this._format;
				}
				set
				{
					if( this._format != value )
					{
						this._format = value;
					}
					return;
				}
			}
			#endregion
			#region メソッド
			/// <summary>
			/// The combo box has no DisplayMember, so it shows each entry through this title.
			/// </summary>
			public override System.String ToString()
			{
				System.String __self__;
				__self__ = this.Title;
				return	__self__;
			}
			#endregion
		}
		#endregion

		#region Control: comboBox_RIFFFormat
		private void comboBox_RIFFFormat_SelectedIndexChanged( object sender, System.EventArgs e )
		{
		}
		/// <summary>
		/// Raised only by a user choice, so picking another codec discards the stored output
		/// format, which must then be chosen again before CreateProfile accepts tab 0; the input
		/// format is kept.
		/// </summary>
		private void comboBox_RIFFFormat_SelectionChangeCommitted( object sender, System.EventArgs e )
		{
			this._riffFormat = null;
			this.OnUpdateControl();
		}
		#endregion

		#region Control: comboBox_ID3Version
		/// <summary>
		/// Index 0 (ID3V2.3) offers Default and UTF16LE; index 1 (ID3V2.4) adds UTF16BE and UTF8.
		/// The first entry is then selected, so any earlier encoding choice is lost.
		/// </summary>
		private void comboBox_ID3Version_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.comboBox_Code.Items.Clear();
			if( this.comboBox_ID3Version.SelectedIndex == 0 )
			{
				this.comboBox_Code.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.Default );
				this.comboBox_Code.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF16LE );
			}
			else if( this.comboBox_ID3Version.SelectedIndex == 1 )
			{
				this.comboBox_Code.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.Default );
				this.comboBox_Code.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF16LE );
				this.comboBox_Code.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF16BE );
				this.comboBox_Code.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF8 );
			}
			this.comboBox_Code.SelectedIndex = 0;
		}
		#endregion

		#region Control: comboBox_WMA_Format
		/// <summary>
		/// Stores the picked profile's serialized text; this is the value CreateProfile checks for
		/// the WMA tab.
		/// </summary>
		private void comboBox_WMA_Format_SelectionChangeCommitted( object sender, System.EventArgs e )
		{
			this._wmaProfileText = ((WMAProfileLsitItem)this.comboBox_WMA_Format.SelectedItem).Profile;
			this.OnUpdateControl();
		}
		#endregion

		#region Control: comboBox_LameID3Version
		/// <summary>
		/// Mirrors comboBox_ID3Version_SelectedIndexChanged for the LAME tab, with the same two
		/// lists and the same reset to the first entry.
		/// </summary>
		private void comboBox_LameID3Version_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.comboBox_LameCode.Items.Clear();
			if( this.comboBox_LameID3Version.SelectedIndex == 0 )
			{
				this.comboBox_LameCode.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.Default );
				this.comboBox_LameCode.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF16LE );
			}
			else if( this.comboBox_LameID3Version.SelectedIndex == 1 )
			{
				this.comboBox_LameCode.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.Default );
				this.comboBox_LameCode.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF16LE );
				this.comboBox_LameCode.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF16BE );
				this.comboBox_LameCode.Items.Add( RokuonsanCore.AudioTag.ID3Encoding.UTF8 );
			}
			this.comboBox_LameCode.SelectedIndex = 0;
		}
		#endregion

		#region Control: comboBox_LameBitrate
		/// <summary>
		/// Refreshes the labels; this also runs during CompressorDialog_Load when the default
		/// bitrate is selected.
		/// </summary>
		private void comboBox_LameBitrate_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.OnUpdateControl();
		}
		#endregion

		#region Control: Pipe_Macro
		private void button_Pipe_Macro_Click( object sender, System.EventArgs e )
		{
			// The macro editor previews against a sample PipeReplaceMacro made from a placeholder
			// path and placeholder tag values; the command text is replaced only when the user
			// presses OK.
			using ( DorteRa.Controls.ReplaceMacroDialog __dialog__ = new DorteRa.Controls.ReplaceMacroDialog() )
			{
				__dialog__.Macro = new RokuonsanCore.PipeReplaceMacro( @"ディレクトリ名\ファイル名.mp3", new RokuonsanCore.AudioTag( "タイトル名", "アーティスト名", "アルバム名", "ジャンル名", "トラック番号", "コメント文" ) );
				__dialog__.MacroText = this.textBox_Pipe_Command.Text;
				if ( __dialog__.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
				{
					this.textBox_Pipe_Command.Text = __dialog__.MacroText;
				}
			}
		}
		#endregion
		#endregion
		#region WMA
		private bool _enableMP3;
		/// <summary>
		/// Disposed and set to null in ReleaseDevice.
		/// </summary>
		private NativePointerHandle _wmaProfile;
		/// <summary>
		/// Serialized WMA profile from a loaded setting or from the profile combo box; null or
		/// empty means none, shown as the no-profile text.
		/// </summary>
		private string _wmaProfileText;
		private bool _enableWMA;
		#endregion
		#region LAME
		/// <summary>
		/// "LAME " followed by the native version string, or null when the library could not be
		/// loaded.
		/// </summary>
		private string _lameVersion;
		#endregion
	}
}
