/*
 * Gives the status strip label data-binding support. It keeps its own binding context and falls
 * back to the parent's while none is set. It raises BindingContextChanged only when a different
 * instance is assigned and creates its bindings collection on first use. Unlike the other Ex
 * items, it has no Spring option.
 */
using System;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    public class ToolStripStatusLabelEx : ToolStripStatusLabel, IBindableComponent
    {
        private BindingContext _bindingContext;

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
                // While the field is null, the getter falls back to the parent's context when there
                // is a parent.
                if (this._bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;
                return this._bindingContext;
            }
            set
            {
                // The comparison is by reference, so re-assigning the same context does nothing,
                // and assigning null brings back the parent fallback.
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
                // Created once on first access and bound to this label.
                if (this._dataBindings == null)
                    this._dataBindings = new ControlBindingsCollection((IBindableComponent)this);
                return this._dataBindings;
            }
        }
    }
}
