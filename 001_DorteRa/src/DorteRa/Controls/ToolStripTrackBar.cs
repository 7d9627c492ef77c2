/*
 * Hosts a TrackBar inside a ToolStrip so its range and position can be set and bound like those of
 * a tool strip item. Minimum, Maximum and Value pass straight through to the hosted control. Its
 * value, mouse and key events are re-raised with this item as sender while the host keeps them
 * subscribed. IBindableComponent supplies the BindingContext and DataBindings that a Binding
 * needs. Spring is exposed through ISpringToolStripControl, and GetPreferredSize hands its base
 * size to SpringToolStripControlUtility.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    /// <summary>
    /// ツールバーに置くトラックバー。データバインディングと、余白いっぱいへの伸長に対応します。
    /// </summary>
    public class ToolStripTrackBar : ToolStripControlHost, IBindableComponent, ISpringToolStripControl
    {
        /// <summary>
        /// This item's own context, returned only while the item has no Parent.
        /// </summary>
        private BindingContext _bindingContext = new BindingContext();

        private ControlBindingsCollection _dataBindings;
        private EventHandler _bindingContextChanged;
        private bool _spring;

        public ToolStripTrackBar()
            : base(new TrackBar())
        {
            // AutoSize is turned off so that the 100 by 23 size set below is kept instead of a
            // height the TrackBar picks for itself. The Maximum of 100 matches the DefaultValue on
            // the Maximum property.
            this.TrackBar.AutoSize = false;
            this.TrackBar.TickStyle = TickStyle.None;
            this.TrackBar.Maximum = 100;
            this.TrackBar.Size = new Size(100, 23);
        }

        /// <summary>
        /// ホストしているトラックバーを取得します。
        /// </summary>
        [Browsable(false)]
        public TrackBar TrackBar
        {
            get { return (TrackBar)this.Control; }
        }

        #region TrackBar のプロパティ

        [DefaultValue(0)]
        public int Minimum
        {
            get { return this.TrackBar.Minimum; }
            set { this.TrackBar.Minimum = value; }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return this.TrackBar.Maximum; }
            set { this.TrackBar.Maximum = value; }
        }

        [DefaultValue(0)]
        [Bindable(true)]
        public int Value
        {
            get { return this.TrackBar.Value; }
            // The TrackBar throws ArgumentOutOfRangeException for values outside the range from
            // Minimum to Maximum.
            set { this.TrackBar.Value = value; }
        }

        #endregion

        #region イベント

        /// <summary>
        /// 値が変わった時に発生します。Value のバインディングはこのイベントで書き戻します。
        /// </summary>
        public event EventHandler ValueChanged;

        public event MouseEventHandler TrackBarMouseDown;
        public event MouseEventHandler TrackBarMouseUp;
        public event KeyEventHandler TrackBarKeyDown;
        public event KeyEventHandler TrackBarKeyUp;

        /// <summary>
        /// ToolStripControlHost calls this when the control is hosted and calls
        /// OnUnsubscribeControlEvents when it is released, so the two methods must add and remove
        /// the same handlers.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            TrackBar trackBar = (TrackBar)control;
            trackBar.ValueChanged += new EventHandler(this.TrackBar_ValueChanged);
            trackBar.MouseDown += new MouseEventHandler(this.TrackBar_MouseDown);
            trackBar.MouseUp += new MouseEventHandler(this.TrackBar_MouseUp);
            trackBar.KeyDown += new KeyEventHandler(this.TrackBar_KeyDown);
            trackBar.KeyUp += new KeyEventHandler(this.TrackBar_KeyUp);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            TrackBar trackBar = (TrackBar)control;
            trackBar.ValueChanged -= new EventHandler(this.TrackBar_ValueChanged);
            trackBar.MouseDown -= new MouseEventHandler(this.TrackBar_MouseDown);
            trackBar.MouseUp -= new MouseEventHandler(this.TrackBar_MouseUp);
            trackBar.KeyDown -= new KeyEventHandler(this.TrackBar_KeyDown);
            trackBar.KeyUp -= new KeyEventHandler(this.TrackBar_KeyUp);
        }

        private void TrackBar_ValueChanged(object sender, EventArgs e)
        {
            // Re-raised with this item as sender rather than the inner TrackBar, as are the mouse
            // and key events below.
            if (this.ValueChanged != null) this.ValueChanged(this, e);
        }

        private void TrackBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.TrackBarMouseDown != null) this.TrackBarMouseDown(this, e);
        }

        private void TrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.TrackBarMouseUp != null) this.TrackBarMouseUp(this, e);
        }

        private void TrackBar_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.TrackBarKeyDown != null) this.TrackBarKeyDown(this, e);
        }

        private void TrackBar_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.TrackBarKeyUp != null) this.TrackBarKeyUp(this, e);
        }

        #endregion

        #region IBindableComponent

        public event EventHandler BindingContextChanged
        {
            add
            {
                // Backed by a plain delegate field so that the BindingContext setter can raise it.
                this._bindingContextChanged += value;
            }
            remove
            {
                this._bindingContextChanged -= value;
            }
        }

        public BindingContext BindingContext
        {
            get
            {
                // ToolStripButtonEx と同じく、親があれば親の BindingContext を使います。
                if (this._bindingContext != null && this.Parent != null)
                    return this.Parent.BindingContext;
                // With a Parent, the parent's BindingContext is returned as long as the own field
                // is non-null. After the field is set to null, the getter returns null even when
                // there is a parent.
                return this._bindingContext;
            }
            set
            {
                // Compared by reference, so BindingContextChanged fires only when a different
                // object is assigned.
                if ((object)this._bindingContext != (object)value)
                {
                    this._bindingContext = value;
                    if (this._bindingContextChanged != null)
                        this._bindingContextChanged((object)this, new EventArgs());
                }
            }
        }

        public ControlBindingsCollection DataBindings
        {
            get
            {
                // Created on first use and kept, owned by this item.
                if (this._dataBindings == null)
                    this._dataBindings = new ControlBindingsCollection((IBindableComponent)this);
                return this._dataBindings;
            }
        }

        #endregion

        /// <summary>
        /// Specifies whether the ToolStripTrackBar dynamically expands to fill the remaining margin.
        /// </summary>
        [DefaultValue(false)]
        [Category("Spring")]
        public bool Spring
        {
            get { return _spring; }
            set { _spring = value; }
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            // The base preferred size is passed to SpringToolStripControlUtility together with
            // this item, which carries the Spring flag.
            return SpringToolStripControlUtility.GetPreferredSize(this, base.GetPreferredSize(constrainingSize));
        }
    }
}
