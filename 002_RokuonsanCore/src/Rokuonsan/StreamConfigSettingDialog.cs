/*
 * Dialog that lets the user pick one audio format for a device. The device constructor collects
 * the choices into _list. For an AcmCodec filter it takes the codec's own formats after applying
 * any input format; for other filters it takes each PCM format from AcmCodec.PcmFormats that the
 * output pin's stream config accepts. Load sorts and shows the entries, and OK copies the chosen
 * entry's bytes to Format. FormClosing disposes the stream-config handle that the capture path
 * keeps open while the dialog lives.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MediaHostStub;

namespace Rokuonsan
{
    public partial class StreamConfigSettingDialog : Form
    {
        /// <summary>
        /// One list entry holding the display text and the format bytes; ToString supplies the text
        /// the ComboBox shows.
        /// </summary>
        private class ComboBoxItem
        {
            private string _title;

            private byte[] _format;

            public string Title
            {
                get
                {
                    return _title;
                }
                set
                {
                    _title = value;
                }
            }

            public byte[] Format
            {
                get
                {
                    return _format;
                }
                set
                {
                    _format = value;
                }
            }

            public ComboBoxItem(string title)
            {
                Title = title;
            }

            public ComboBoxItem()
            {
            }

            public override string ToString()
            {
                return Title;
            }
        }

        private partial class ComboBoxItemComparer : global::System.Collections.Generic.IComparer<ComboBoxItem>
        {
            public ComboBoxItemComparer()
            {
            }

            /// <summary>
            /// Orders the entries by the title the user sees.
            /// </summary>
            public int Compare(ComboBoxItem x, ComboBoxItem y)
            {
                // The comparison is ordinal, by character code, so titles starting with "0x" sort
                // before "MPEG", which sort before "PCM".
                return string.Compare(x.Title, y.Title, StringComparison.Ordinal);
            }
        }

        private Button button_Cancel;
        private Button button_OK;
        private ComboBox comboBox_List;

        private StreamConfigHandle _streamConfig;
        private byte[] _format;
        private bool _setFormat;
        private List<ComboBoxItem> _list;
        public StreamConfigSettingDialog()
        {
            // InitializeComponent runs first in every construction; if it throws, the form is
            // disposed before the exception leaves.
            bool flag = false;
            try
            {
                this.InitializeComponent();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// displayName のデバイス (キャプチャデバイスか ACM コーデック) の出力ピンに設定出来る形式を一覧にします。
        /// ACM コーデックはその形式の一覧 (acmFormatEnum) を、キャプチャデバイスは ACM が知る PCM 形式のうち
        /// 出力ピンが受け付けたもの (メディアホストは GetStreamCaps を持たない) を一覧にします。
        /// コーデックには入力形式 inputFormat (null なら指定なし) を与えます。
        /// </summary>
        public unsafe StreamConfigSettingDialog(string displayName, byte[] inputFormat)
            : this()
        {
            DeviceEntry device = DeviceCatalog.Find(displayName);
            // An unknown displayName throws RokuonsanFormException with the name in its message.
            if (device == null)
            {
                throw new RokuonsanFormException("デバイスが見つかりません。(" + displayName + ")");
            }
            Filter filter = DeviceCatalog.CreateFilter(device);
            NativeValueType8* pointer = ComCookie.Wrap<NativeValueType8>(filter);
            try
            {
                AcmCodec codec = filter as AcmCodec;
                IAMStreamConfig* config = null;
                // Only filters that are not ACM codecs get a stream config, wrapped in a handle so
                // that FormClosing can dispose it.
                if (codec == null)
                {
                    config = (IAMStreamConfig*)Marshal.AllocHGlobal(sizeof(int));
                    Module1.GetStreamConfig(config, pointer);
                    _streamConfig = new StreamConfigHandle(config);
                }
                else if (inputFormat != null && inputFormat.Length > 0)
                {
                    // The input format is set before Formats() is read, so the list reflects that
                    // input; a null or empty inputFormat leaves the codec untouched.
                    codec.Format = WaveFormat.FromBytes(inputFormat);
                }
                _list = new List<ComboBoxItem>();
                foreach (byte[] format in (codec == null) ? AcmCodec.PcmFormats() : codec.Formats())
                {
                    bool accepted = true;
                    if (codec == null)
                    {
                        // fixed pins the array so its address stays valid during SetStreamFormat.
                        // A result of 0 or more keeps the format, and a negative HRESULT drops it.
                        fixed (byte* p = format)
                        {
                            accepted = (Module1.SetStreamFormat(config, p, format.Length) >= 0);
                        }
                    }
                    if (accepted)
                    {
                        ComboBoxItem item = new ComboBoxItem(GetFormatText(format));
                        item.Format = format;
                        _list.Add(item);
                    }
                }
            }
            finally
            {
                // Runs whether the listing succeeds or throws, passing the wrapped filter pointer
                // to Module1.evk with 1u.
                Module1.evk(pointer, 1u);
            }
        }

        /// <summary>
        /// WAVEFORMATEX の表示名。null か空なら "フォーマット指定なし" です。
        /// </summary>
        internal static string GetFormatText(byte[] format)
        {
            // Arrays shorter than 16 bytes also get the no-format text, because the fields below
            // reach offset 15.
            if (format == null || format.Length < 16)
            {
                return "フォーマット指定なし";
            }
            // WAVEFORMATEX fields read with BitConverter at fixed offsets: tag at 0, channels at
            // 2, samples per second at 4, average bytes per second at 8, bits per sample at 14.
            int tag = BitConverter.ToUInt16(format, 0);
            int channels = BitConverter.ToUInt16(format, 2);
            int rate = BitConverter.ToInt32(format, 4);
            int bits = BitConverter.ToUInt16(format, 14);
            string channelText = (channels == 1) ? "モノラル" : (channels == 2) ? "ステレオ" : channels + " チャンネル";
            // For this tag, an average of 16000 bytes per second shows as 16000*8/1000 = 128 kbps.
            if (tag == 0x55)
            {
                // MPEGLAYER3WAVEFORMAT: nAvgBytesPerSec がビットレート
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "MPEG Layer-3, {0} kbps, {1:0.000} kHz, {2}",
                    BitConverter.ToInt32(format, 8) * 8 / 1000, rate / 1000.0, channelText);
            }
            // Example: tag 1, 2 channels, 44100 Hz and 16 bits give "PCM, 44.100 kHz, 16 ビット,
            // ステレオ". Tag 2 shows as "0x0002", and InvariantCulture keeps the decimal point a dot.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1:0.000} kHz, {2} ビット, {3}",
                (tag == 1) ? "PCM" : "0x" + tag.ToString("X4"), rate / 1000.0, bits, channelText);
        }

        /// <summary>
        /// Null until OK is clicked with an entry selected.
        /// </summary>
        public byte[] Format
        {
            get
            {
                return _format;
            }
        }

        private void StreamConfigSettingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposed and then nulled, so a second closing does nothing.
            if (_streamConfig != null)
            {
                System.IDisposable disposable = (System.IDisposable)(_streamConfig);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _streamConfig = null;
            }
        }

        private void button_ACM_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lists the format entries sorted by title and selects the first one.
        /// </summary>
        private void StreamConfigSettingDialog_Load(object sender, EventArgs e)
        {
            // _list is null when the parameterless constructor was used, which leaves the list
            // empty and nothing selected.
            if (_list != null)
            {
                _list.Sort(new ComboBoxItemComparer());
                comboBox_List.Items.AddRange(_list.ToArray());
            }
            if (comboBox_List.Items.Count > 0)
            {
                comboBox_List.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Takes the format of the selected entry; Format stays null when nothing is selected.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            ComboBoxItem item = comboBox_List.SelectedItem as ComboBoxItem;
            if (item != null)
            {
                _format = item.Format;
                _setFormat = true;
            }
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
