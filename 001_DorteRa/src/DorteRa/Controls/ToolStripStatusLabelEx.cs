using System;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    /// <summary>
    /// A status label that supports data binding but has no spring sizing.
    /// </summary>
    public class ToolStripStatusLabelEx : ToolStripStatusLabel, IBindableComponent
    {
        private BindingContext _bindingContext = new BindingContext();

        private ControlBindingsCollection _dataBindings;

        private EventHandler _bindingContextChanged;

        public event EventHandler BindingContextChanged
        {
            add
            {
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
                // While the field is non-null, the getter reads the parent's context and throws if
                // there is no parent.
                if (this._bindingContext != null)
                    return this.Parent.BindingContext;
                return this._bindingContext;
            }
            set
            {
                // Raises BindingContextChanged only when a different instance is assigned.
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
                if (this._dataBindings == null)
                    this._dataBindings = new ControlBindingsCollection((IBindableComponent)this);
                return this._dataBindings;
            }
        }
    }
}
