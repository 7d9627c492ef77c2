using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DorteRa.Controls
{
    /// <summary>
    /// A drop-down button that supports data binding and can stretch to fill spare toolbar width.
    /// </summary>
    public class ToolStripDropDownButtonEx : ToolStripDropDownButton, IBindableComponent, ISpringToolStripControl
    {
        private BindingContext _bindingContext;

        private ControlBindingsCollection _dataBindings;
        private EventHandler _bindingContextChanged;
        private bool _spring;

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
                // The stored context is returned; the parent's context is used only when none is
                // stored and a parent exists.
                if (this._bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;
                return this._bindingContext;
            }
            set
            {
                // A reference comparison, so setting the same instance again raises no event.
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
                // Created on first access, so the owner is bound to this item.
                if (this._dataBindings == null)
                    this._dataBindings = new ControlBindingsCollection((IBindableComponent)this);
                return this._dataBindings;
            }
        }

        /// <summary>
        /// Specifies whether the ToolStripDropDownButtonEx dynamically expands to fill the remaining margin.
        /// </summary>
        [Category("Spring")]
        [DefaultValue(false)]
        public bool Spring
        {
            get { return _spring; }
            set { _spring = value; }
        }

        /// <summary>
        /// This method is used to calculate the  preferred size of Windwos.Forms.ToolStrip control.
        /// </summary>
        /// <param name="constrainingSize">An ordered pair of System.Int32 type numbers that represents the width and height of a rectangle.</param>
        /// <returns>Returns a System.Drawing.Size type size containing the optimal width and height. width will be auto size to fill the remaining margin.</returns>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // The base size keeps its height; only the width is changed by the spring rule.
            return SpringToolStripControlUtility.GetPreferredSize(this, base.GetPreferredSize(constrainingSize));
        }
    }
}
