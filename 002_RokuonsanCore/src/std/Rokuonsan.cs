/*
 * Provides two modal Windows Forms dialogs, three lazily created log-message objects, and classes
 * that each hold one pointer to a 4-byte native struct and release it through a Module1 call. The
 * caller sets a dialog's properties before showing it and reads them after it closes with OK.
 * BufferCount and BufferSize return -1 when their check box is off. Each dialog's FormClosing
 * handler disposes its wrapper field and then clears it. Each wrapper releases its pointer at most
 * once, because Release sets the pointer to null after the first call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace std {
    using Microsoft.VisualC;
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Web;

    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct NativeValue
    {
        /// <summary>
        /// Passes both pointers straight to Module1.eok. The struct declares no fields, so all
        /// copying is done by that call.
        /// </summary>
        [SpecialName]
        public static unsafe void CopyFrom(NativeValue* target, NativeValue* source)
        {
            Module1.eok(target, source);
            return;
        }
    }
}

namespace msclr
{
    using std;
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Web;

    /// <summary>
    /// Holds two static strings that differ only in being null or not. _safe_true refers to an
    /// object and _safe_false is null.
    /// </summary>
    internal struct _detail_class
    {
        /// <summary>
        /// Reading dummy_struct.dummy_string runs dummy_struct's static initializer first, so
        /// _safe_true is non-null once this class has been initialised.
        /// </summary>
        public static string _safe_true = dummy_struct.dummy_string;
        public static string _safe_false = null;

        public struct dummy_struct
        {
            public static readonly string dummy_string = "";
        }
    }
}

namespace Rokuonsan
{
    using msclr;
    using DorteRa.Core;
    using RokuonsanCore;
    using std;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Web;
    using System.Windows.Forms;

    /// <summary>
    /// Each static property creates its ApplicationMessage on the first get and returns the cached
    /// object after that. Err and Info both use Rokuonsan.log under Application.StartupPath but
    /// pass different flag pairs (true,true and false,false). Schedule uses Schedule.log with
    /// false,true.
    /// </summary>
    public class MyMessage
    {
        private static ApplicationMessage _err;
        private static ApplicationMessage _info;
        private static ApplicationMessage _sc;

        public static ApplicationMessage Err
        {
            get
            {
                // A null field means this is the first access, so the object is built now. Every
                // later call skips the constructor and returns the same instance.
                object err = _err;
                if (err == null)
                {
                    _err = new ApplicationMessage(Application.StartupPath + @"\Rokuonsan.log", true, true);
                }
                return _err;
            }
        }

        public static ApplicationMessage Info
        {
            get
            {
                object info = _info;
                if (info == null)
                {
                    _info = new ApplicationMessage(Application.StartupPath + @"\Rokuonsan.log", false, false);
                }
                return _info;
            }
        }

        public static string ApplicationTitle
        {
            get
            {
                return Application.ProductName;
            }
        }

        public static string ApplicationVersion
        {
            get
            {
                AssemblyFileVersionAttribute customAttribute = null;
                // Reads the file-version attribute of the assembly that contains this code, not
                // the assembly of the caller.
                customAttribute = (AssemblyFileVersionAttribute) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute));
                return customAttribute.Version;
            }
        }

        public static string ApplicationVersionTitle
        {
            get
            {
                // Joins the product name, " Ver." and the file version. For example, title T and
                // version V give "T Ver.V".
                return string.Format("{0} Ver.{1}", ApplicationTitle, ApplicationVersion);
            }
        }

        public static ApplicationMessage Schedule
        {
            get
            {
                object sc = _sc;
                if (sc == null)
                {
                    _sc = new ApplicationMessage(Application.StartupPath + @"\Schedule.log", false, true);
                }
                return _sc;
            }
        }
    }

    public partial class BufferNegotiationDialog : Form
    {
        private Button button_Cancel;
        private Button button_OK;
        private CheckBox checkBox_BufferCount;
        private CheckBox checkBox_BufferSize;
        private IContainer components;
        /// <summary>
        /// Disposed and set to null in BufferNegotiationDialog_FormClosing, which runs whether the
        /// dialog closes with OK or Cancel.
        /// </summary>
        private IAMBufferNegotiation _bufferNegotiation;
        private Label label1;
        private Label label2;
        private NumericUpDown numericUpDown_BufferCount;
        private NumericUpDown numericUpDown_BufferSize;

        /// <summary>
        /// If InitializeComponent throws, bSucceeded stays false. The finally block then disposes
        /// the partly built form before the exception leaves the constructor.
        /// </summary>
        public BufferNegotiationDialog()
        {
            bool bSucceeded = false;
            try
            {
                this.InitializeComponent();
                bSucceeded = true;
            }
            finally
            {
                if (!bSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Checks components for null before calling Dispose on it.
        /// </summary>
        private void DisposeComponents()
        {
            IContainer components = this.components;
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Builds the dialog's layout. Each decimal(int[4]) call that sets only element 0 produces
        /// a whole number. Buffer count runs 1 to 1000 and defaults to 4. Buffer size runs 1 to
        /// 10000 and defaults to 500, which its check box labels as milliseconds. Both number boxes
        /// start disabled. The BeginInit/EndInit pair postpones NumericUpDown's check of Value
        /// against Minimum and Maximum until every property has been assigned.
        /// </summary>
        private void InitializeComponent()
        {
            int[] bits = null;
            int[] numArray2 = null;
            int[] numArray3 = null;
            int[] numArray4 = null;
            int[] numArray5 = null;
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.numericUpDown_BufferCount = new NumericUpDown();
            this.checkBox_BufferCount = new CheckBox();
            this.checkBox_BufferSize = new CheckBox();
            this.numericUpDown_BufferSize = new NumericUpDown();
            this.label1 = new Label();
            this.label2 = new Label();
            ((ISupportInitialize) this.numericUpDown_BufferCount).BeginInit();
            ((ISupportInitialize) this.numericUpDown_BufferSize).BeginInit();
            base.SuspendLayout();
            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(0x159, 0x61);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(0x4b, 0x17);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(0x1aa, 0x61);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(0x4b, 0x17);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.numericUpDown_BufferCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown_BufferCount.Enabled = false;
            this.numericUpDown_BufferCount.Location = new Point(0x97, 12);
            bits = new int[4];
            bits[0] = 0x3e8;
            this.numericUpDown_BufferCount.Maximum = new decimal(bits);
            numArray2 = new int[4];
            numArray2[0] = 1;
            this.numericUpDown_BufferCount.Minimum = new decimal(numArray2);
            this.numericUpDown_BufferCount.Name = "numericUpDown_BufferCount";
            this.numericUpDown_BufferCount.Size = new Size(350, 0x13);
            this.numericUpDown_BufferCount.TabIndex = 1;
            numArray3 = new int[4];
            numArray3[0] = 4;
            this.numericUpDown_BufferCount.Value = new decimal(numArray3);
            this.checkBox_BufferCount.AutoSize = true;
            this.checkBox_BufferCount.Location = new Point(12, 13);
            this.checkBox_BufferCount.Name = "checkBox_BufferCount";
            this.checkBox_BufferCount.Size = new Size(0x44, 0x10);
            this.checkBox_BufferCount.TabIndex = 0;
            this.checkBox_BufferCount.Text = "バッファ数";
            this.checkBox_BufferCount.UseVisualStyleBackColor = true;
            this.checkBox_BufferCount.CheckedChanged += new EventHandler(this.checkBox_BufferCount_CheckedChanged);
            this.checkBox_BufferSize.AutoSize = true;
            this.checkBox_BufferSize.Location = new Point(12, 0x2a);
            this.checkBox_BufferSize.Name = "checkBox_BufferSize";
            this.checkBox_BufferSize.Size = new Size(0x77, 0x10);
            this.checkBox_BufferSize.TabIndex = 2;
            this.checkBox_BufferSize.Text = "バッファサイズ(ミリ秒)";
            this.checkBox_BufferSize.UseVisualStyleBackColor = true;
            this.checkBox_BufferSize.CheckedChanged += new EventHandler(this.checkBox_BufferSize_CheckedChanged);
            this.numericUpDown_BufferSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown_BufferSize.Enabled = false;
            this.numericUpDown_BufferSize.Location = new Point(0x97, 0x29);
            bits = new int[4];
            bits[0] = 0x2710;
            this.numericUpDown_BufferSize.Maximum = new decimal(bits);
            numArray4 = new int[4];
            numArray4[0] = 1;
            this.numericUpDown_BufferSize.Minimum = new decimal(numArray4);
            this.numericUpDown_BufferSize.Name = "numericUpDown_BufferSize";
            this.numericUpDown_BufferSize.Size = new Size(350, 0x13);
            this.numericUpDown_BufferSize.TabIndex = 3;
            numArray5 = new int[4];
            numArray5[0] = 500;
            this.numericUpDown_BufferSize.Value = new decimal(numArray5);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 0x3f);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x160, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "*バッファ数は大きくするほどドロップしにくくなりますが、メモリを多く消費します";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 0x52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1dd, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "*バッファサイズは小さくするほど遅延が小さくなりますが、CPU消費が多くなりドロップもしやすくなります。";
            base.AcceptButton = this.button_OK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.button_Cancel;
            base.ClientSize = new Size(0x201, 0x84);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.checkBox_BufferSize);
            base.Controls.Add(this.numericUpDown_BufferSize);
            base.Controls.Add(this.checkBox_BufferCount);
            base.Controls.Add(this.numericUpDown_BufferCount);
            base.Controls.Add(this.button_Cancel);
            base.Controls.Add(this.button_OK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "BufferNegotiationDialog";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "バッファの設定";
            base.Load += new EventHandler(this.BufferNegotiationDialog_Load);
            base.FormClosing += new FormClosingEventHandler(this.BufferNegotiationDialog_FormClosing);
            ((ISupportInitialize) this.numericUpDown_BufferCount).EndInit();
            ((ISupportInitialize) this.numericUpDown_BufferSize).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Empty because button_OK has DialogResult.OK, which closes the modal dialog on its own.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 呼び出し側が BufferCount / BufferSize に入れた値に合わせて、数値欄の有効・無効を揃えます。
        /// </summary>
        private void BufferNegotiationDialog_Load(object sender, EventArgs e)
        {
            this.checkBox_BufferCount_CheckedChanged(sender, e);
            this.checkBox_BufferSize_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Disposing the wrapper and then setting the field to null means a second close finds null
        /// and releases nothing.
        /// </summary>
        private void BufferNegotiationDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._bufferNegotiation != null)
            {
                IDisposable disposable = this._bufferNegotiation;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                this._bufferNegotiation = null;
            }
        }

        /// <summary>
        /// Keeps the number box enabled only while its check box is ticked, so a value is edited
        /// only when it will be reported.
        /// </summary>
        private void checkBox_BufferCount_CheckedChanged(object sender, EventArgs e)
        {
            this.numericUpDown_BufferCount.Enabled = this.checkBox_BufferCount.Checked;
        }

        private void checkBox_BufferSize_CheckedChanged(object sender, EventArgs e)
        {
            this.numericUpDown_BufferSize.Enabled = this.checkBox_BufferSize.Checked;
        }

        /// <summary>
        /// With disposing true, base.Dispose(true) sits in a finally block and still runs if
        /// DisposeComponents throws. The finalizer path calls only base.Dispose(false).
        /// </summary>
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

        /// <summary>
        /// The getter returns the box value when the check box is ticked and -1 otherwise. The
        /// setter stores only positive values and ticks the box for them. Zero or a negative value
        /// unticks the box and keeps the previous number. For example, setting 0 makes the getter
        /// return -1, and setting 8 makes it return 8. A positive value above 1000 makes
        /// NumericUpDown throw ArgumentOutOfRangeException.
        /// </summary>
        public int BufferCount
        {
            get
            {
                if (this.checkBox_BufferCount.Checked)
                {
                    return decimal.ToInt32(this.numericUpDown_BufferCount.Value);
                }
                return -1;
            }
            set
            {
                if (value > 0)
                {
                    this.numericUpDown_BufferCount.Value = value;
                }
                this.checkBox_BufferCount.Checked = value > 0;
                this.numericUpDown_BufferCount.Enabled = value > 0;
            }
        }

        /// <summary>
        /// Follows the same rules as BufferCount, with the valid range 1 to 10000. Setting 200
        /// makes the getter return 200, and setting -1 makes it return -1.
        /// </summary>
        public int BufferSize
        {
            get
            {
                if (this.checkBox_BufferSize.Checked)
                {
                    return decimal.ToInt32(this.numericUpDown_BufferSize.Value);
                }
                return -1;
            }
            set
            {
                if (value > 0)
                {
                    this.numericUpDown_BufferSize.Value = value;
                }
                this.checkBox_BufferSize.Checked = value > 0;
                this.numericUpDown_BufferSize.Enabled = value > 0;
            }
        }
    }
}

/// <summary>
/// Owns one NativeBuffer pointer for its lifetime. Both Dispose paths end in Release, which hands
/// the pointer to Module1.epm with 1u and then clears it.
/// </summary>
internal class IAMBufferNegotiation : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeBuffer* _ptr;

    /// <summary>
    /// The constructor throws ArgumentNullException for a null pointer, so a successfully built
    /// instance always starts with a non-null pointer.
    /// </summary>
    public unsafe IAMBufferNegotiation(NativeBuffer* ptr)
    {
        this._ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
        return;
    }

    private void OnDispose()
    {
        this.Release();
    }

    private void OnFinalize()
    {
        this.Release();
    }

    /// <summary>
    /// Returns the raw pointer without giving up ownership. The result is null after Release, so
    /// callers must not keep it past Dispose.
    /// </summary>
    [SpecialName]
    public unsafe NativeBuffer* op_MemberSelection()
    {
        return this._ptr;
    }

    /// <summary>
    /// Returns the same pointer through op_Implicit. Passing a null reference throws
    /// NullReferenceException.
    /// </summary>
    [SpecialName]
    public static unsafe NativeBuffer* op_PointerDereference(IAMBufferNegotiation ptr)
    {
        return ptr.op_Implicit();
    }

    /// <summary>
    /// Setting _ptr to null makes repeated calls harmless. A second Dispose sees null and skips
    /// Module1.epm.
    /// </summary>
    private unsafe void Release()
    {
        if (this._ptr != null)
        {
            NativeBuffer* buffer = this._ptr;
            if (buffer != null)
            {
                Module1.epm(buffer, 1u);
            }
            this._ptr = null;
        }
        return;
    }

    [SpecialName]
    private unsafe NativeBuffer* op_Implicit()
    {
        return this._ptr;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.OnDispose();
        }
        else
        {
            this.OnFinalize();
        }
        return;
    }

    /// <summary>
    /// Calls GC.SuppressFinalize only after the pointer has been released, so finalization has
    /// nothing left to do.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        return;
    }
}

/// <summary>
/// StructLayout fixes the size at 4 bytes. Its contents are copied only through Module1.epc and
/// destroyed only through Module1.epd.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4), DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
public struct NativeBuffer
{
    [SpecialName]
    public static unsafe void CopyFrom(NativeBuffer* target, NativeBuffer* source)
    {
        Module1.epc(target, source);
        return;
    }

    [SpecialName]
    public static unsafe void Destroy(NativeBuffer* target)
    {
        Module1.epd(target);
        return;
    }
}

/// <summary>
/// Also 4 bytes. Copying goes through Module1.eqd and destruction through Module1.epg.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4), MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
public struct IAMStreamConfig
{
    [SpecialName]
    public static unsafe void CopyFrom(IAMStreamConfig* target, IAMStreamConfig* source)
    {
        Module1.eqd(target, source);
        return;
    }

    [SpecialName]
    public static unsafe void Destroy(IAMStreamConfig* target)
    {
        Module1.epg(target);
        return;
    }
}

namespace Rokuonsan
{
    using msclr;
    using DorteRa.Core;
    using RokuonsanCore;
    using std;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Security.Permissions;
    using System.Web;
    using System.Windows.Forms;

    public partial class ClockSlaveDialog : Form
    {
        private Button button_Cancel;
        private Button button_OK;
        private IContainer components;
        /// <summary>
        /// Disposed and set to null in ClockSlaveDialog_FormClosing, whichever button closed the
        /// dialog.
        /// </summary>
        private NativeClockGuard _clockSlave;
        private Label label1;
        private Label label2;
        private NumericUpDown numericUpDown_Tolerance;

        /// <summary>
        /// If InitializeComponent throws, the partly built form is disposed in the finally block
        /// before the exception propagates.
        /// </summary>
        public ClockSlaveDialog()
        {
            bool bSucceeded = false;
            try
            {
                this.InitializeComponent();
                bSucceeded = true;
            }
            finally
            {
                if (!bSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            IContainer components = this.components;
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The tolerance box runs 1 to 1000, defaults to 1 and has no check box, so Tolerance
        /// always returns a number. Unlike the buffer dialog, this form opens centred on the screen
        /// rather than on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            int[] numArray = null;
            int[] numArray2 = null;
            int[] numArray3 = null;
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.label1 = new Label();
            this.numericUpDown_Tolerance = new NumericUpDown();
            this.label2 = new Label();
            ((ISupportInitialize) this.numericUpDown_Tolerance).BeginInit();
            base.SuspendLayout();
            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(0x90, 0x39);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(0x4b, 0x17);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(0xe1, 0x39);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(0x4b, 0x17);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x29, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "許容値";
            this.numericUpDown_Tolerance.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.numericUpDown_Tolerance.Location = new Point(180, 12);
            numArray = new int[4];
            numArray[0] = 0x3e8;
            this.numericUpDown_Tolerance.Maximum = new decimal(numArray);
            numArray2 = new int[4];
            numArray2[0] = 1;
            this.numericUpDown_Tolerance.Minimum = new decimal(numArray2);
            this.numericUpDown_Tolerance.Name = "numericUpDown_Tolerance";
            this.numericUpDown_Tolerance.Size = new Size(120, 0x13);
            this.numericUpDown_Tolerance.TabIndex = 3;
            numArray3 = new int[4];
            numArray3[0] = 1;
            this.numericUpDown_Tolerance.Value = new decimal(numArray3);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 0x22);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x12e, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "*プレビュー時に音切れする場合に、値を大きく設定してください。";
            base.AcceptButton = this.button_OK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.button_Cancel;
            base.ClientSize = new Size(0x138, 0x5c);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.numericUpDown_Tolerance);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.button_Cancel);
            base.Controls.Add(this.button_OK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ClockSlaveDialog";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ClockSlaveオプション";
            base.Load += new EventHandler(this.ClockSlaveDialog_Load);
            base.FormClosing += new FormClosingEventHandler(this.ClockSlaveDialog_FormClosing);
            ((ISupportInitialize) this.numericUpDown_Tolerance).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// 許容値 (1～1000)。呼び出し側が表示前に入れ、OK の後に読みます。
        /// </summary>
        public int Tolerance
        {
            get
            {
                return decimal.ToInt32(this.numericUpDown_Tolerance.Value);
            }
            set
            {
                // A value outside 1 to 1000 makes NumericUpDown throw ArgumentOutOfRangeException.
                this.numericUpDown_Tolerance.Value = value;
            }
        }

        /// <summary>
        /// BufferNegotiationDialog と同じく、OK は DialogResult で閉じるだけです。
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 許容値の欄を選択状態にして開きます。
        /// </summary>
        private void ClockSlaveDialog_Load(object sender, EventArgs e)
        {
            // Selecting the whole text means the first key the user types replaces the old value
            // instead of adding to it.
            this.numericUpDown_Tolerance.Select(0, this.numericUpDown_Tolerance.Text.Length);
        }

        /// <summary>
        /// Disposes the wrapper once and clears the field, so closing again does not release the
        /// pointer a second time.
        /// </summary>
        private void ClockSlaveDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._clockSlave != null)
            {
                IDisposable disposable = this._clockSlave;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                this._clockSlave = null;
            }
        }

        /// <summary>
        /// With disposing true, base.Dispose(true) runs in a finally block after DisposeComponents.
        /// Otherwise only base.Dispose(false) runs.
        /// </summary>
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

/// <summary>
/// Uses the same ownership pattern as IAMBufferNegotiation but holds a NativeClock pointer. It
/// releases through Module1.eqc and has no static dereference operator.
/// </summary>
internal class NativeClockGuard : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeClock* _ptr;

    public unsafe NativeClockGuard(NativeClock* ptr)
    {
        this._ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
        return;
    }

    private void OnDispose()
    {
        this.Release();
    }

    private void OnFinalize()
    {
        this.Release();
    }

    [SpecialName]
    public unsafe NativeClock* op_MemberSelection()
    {
        return this._ptr;
    }

    /// <summary>
    /// Passes the pointer to Module1.eqc with 1u and then sets it to null, so only the first
    /// Release reaches the native call.
    /// </summary>
    private unsafe void Release()
    {
        if (this._ptr != null)
        {
            NativeClock* clock = this._ptr;
            if (clock != null)
            {
                Module1.eqc(clock, 1u);
            }
            this._ptr = null;
        }
        return;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.OnDispose();
        }
        else
        {
            this.OnFinalize();
        }
        return;
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        return;
    }
}

/// <summary>
/// Fixed at 4 bytes. Copying goes through Module1.epw and destruction through Module1.epx.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4), DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
public struct NativeClock
{
    [SpecialName]
    public static unsafe void CopyFrom(NativeClock* target, NativeClock* source)
    {
        Module1.epw(target, source);
        return;
    }

    [SpecialName]
    public static unsafe void Destroy(NativeClock* target)
    {
        Module1.epx(target);
        return;
    }
}

namespace RokuonsanCore
{
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Web;

    /// <summary>
    /// Declares no members, so an instance has only the behaviour inherited from Object.
    /// </summary>
    public class ACMWrapper
    {
    }
}
