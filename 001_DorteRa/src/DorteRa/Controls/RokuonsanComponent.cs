using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace DorteRa.Controls
{
    /// <summary>
    /// [.Net Framework (2.x/3.x)] データバインディング対応の ToolStripDropDownButton
    /// </summary>
    public class BindableToolStripDropDownButton : ToolStripDropDownButton, IBindableComponent
    {
        /// <summary>
        /// Each item starts with its own context, so it is not shared with the form's unless one is
        /// assigned.
        /// </summary>
        private BindingContext _bindingContext = new BindingContext();
        private ControlBindingsCollection _dataBindings = null;

        /// <summary>
        /// Occurs when the binding context has changed.
        /// </summary>
        public event EventHandler BindingContextChanged;

        /// <summary>
        /// Gets or sets the collection of currency managers for the IBindableComponent.
        /// </summary>
        public BindingContext BindingContext
        {
            get
            {
                // The parent's context is used only after this property has been set to null.
                if (_bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;

                return _bindingContext;
            }
            set
            {
                // Reference comparison; assigning the same instance raises no event.
                if (_bindingContext != value)
                {
                    _bindingContext = value;

                    // Raised only on a real change, with empty event arguments.
                    if (BindingContextChanged != null)
                        BindingContextChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets the collection of data-binding objects for this IBindableComponent.
        /// </summary>
        public ControlBindingsCollection DataBindings
        {
            get
            {
                // Created on first access and tied to this component, so later reads return the
                // same collection.
                if (_dataBindings == null)
                    _dataBindings = new ControlBindingsCollection(this);

                return _dataBindings;
            }
        }
    }

    /// <summary>
    /// [.Net Framework (2.x/3.x)] データバインディング対応の ToolStripStatusLabel
    /// </summary>
    public class BindableToolStripStatusLabel : ToolStripStatusLabel, IBindableComponent
    {
        private BindingContext _bindingContext = new BindingContext();
        private ControlBindingsCollection _dataBindings = null;

        /// <summary>
        /// Occurs when the binding context has changed.
        /// </summary>
        public event EventHandler BindingContextChanged;

        /// <summary>
        /// Gets or sets the collection of currency managers for the IBindableComponent.
        /// </summary>
        public BindingContext BindingContext
        {
            get
            {
                if (_bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;

                return _bindingContext;
            }
            set
            {
                if (_bindingContext != value)
                {
                    _bindingContext = value;

                    if (BindingContextChanged != null)
                        BindingContextChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets the collection of data-binding objects for this IBindableComponent.
        /// </summary>
        public ControlBindingsCollection DataBindings
        {
            get
            {
                if (_dataBindings == null)
                    _dataBindings = new ControlBindingsCollection(this);

                return _dataBindings;
            }
        }
    }

    /// <summary>
    /// [.Net Framework (2.x/3.x)] データバインディング対応の ToolStripComboBox
    /// </summary>
    public class BindableToolStripComboBox : ToolStripComboBox, IBindableComponent
    {
        [Category("ComboBox")]
        public event EventHandler SelectionChangeCommitted;
        /// <summary>
        /// This attribute applies to SelectedValueChanged below; the blank line does not detach it.
        /// </summary>
        [Category("ComboBox")]

        public event EventHandler SelectedValueChanged;

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);

            // The cast holds because a ToolStripComboBox always hosts a ComboBox as its control.
            ComboBox c = (ComboBox)control;
            c.SelectionChangeCommitted += new EventHandler(comboBox_OnSelectionChangeCommitted);
            c.SelectedValueChanged += new EventHandler(comboBox_SelectedValueChanged);
        }
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);

            ComboBox c = (ComboBox)control;
            // Removing a fresh delegate still unsubscribes, because delegates compare equal when
            // target and method match.
            c.SelectionChangeCommitted -= new EventHandler(comboBox_OnSelectionChangeCommitted);
            c.SelectedValueChanged -= new EventHandler(comboBox_SelectedValueChanged);
        }

        private void comboBox_OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Re-raised with this item as sender, so handlers receive the tool strip item rather
            // than the inner ComboBox.
            if (SelectionChangeCommitted != null)
                SelectionChangeCommitted(this, e);
        }

        private void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (SelectedValueChanged != null)
                SelectedValueChanged(this, e);
        }

        /// <summary>
        /// Occurs when the binding context has changed.
        /// </summary>
        public new event EventHandler BindingContextChanged
        {

            // Subscriptions go to the hosted ComboBox's event, so handlers fire when the inner
            // control's context changes, not the tool strip item's.
            add { ComboBox.BindingContextChanged += value; }
            remove { ComboBox.BindingContextChanged -= value; }
        }

        /// <summary>
        /// Gets or sets the collection of currency managers for the IBindableComponent.
        /// </summary>
        public new BindingContext BindingContext
        {
            get
            {
                // The context belongs to the hosted ComboBox, so list and currency managers are
                // looked up there.
                return ComboBox.BindingContext;
            }
            set
            {
                ComboBox.BindingContext = value;
            }
        }

        /// <summary>
        /// Gets the collection of data-binding objects for this IBindableComponent.
        /// </summary>
        public new ControlBindingsCollection DataBindings
        {
            get
            {
                // Bindings added here bind properties of the inner ComboBox, not of this tool
                // strip item.
                return ComboBox.DataBindings;
            }
        }


    }

    /// <summary>
    /// [VS2010(BCL4.x)] ToolStripSystemRenderer 描画バグ修正
    /// </summary>
    /// <remarks>
    /// MenuStrip / ToolStrip の背景をシステムのコントロール色で塗りつぶします。
    /// </remarks>
    /// <seealso href="http://connect.microsoft.com/VisualStudio/feedback/details/693481/toolstripsystemrendering-onrendertoolstripbackground-black-background"></seealso>
    public class ToolStripSystemRendererFixd : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Exact type comparison: StatusStrip, ContextMenuStrip and any subclass of MenuStrip
            // or ToolStrip fall through to the base renderer.
            if (e.ToolStrip.GetType() == typeof(MenuStrip) ||
                e.ToolStrip.GetType() == typeof(ToolStrip))
            {
                // Only the visible clip region is painted, so partial repaints stay cheap.
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Graphics.VisibleClipBounds);
            }
            else
            {
                base.OnRenderToolStripBackground(e);
            }
        }
    }

    /// <summary>
    /// アイコン リソース保持 コンポーネント
    /// </summary>
    /// <remarks>
    /// デザイナサーフェイス上でウィンドウアイコンをバインドさせます。
    /// </remarks>
    public class IconResourceComponent : Component
    {
        private Icon _icon;

        /// <summary>
        /// A null icon matches the default, so the designer writes no value for it.
        /// </summary>
        [DefaultValue(null)]
        public Icon Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
    }
}
