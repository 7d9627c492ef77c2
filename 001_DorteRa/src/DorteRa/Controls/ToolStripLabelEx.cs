using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DorteRa.Controls
{
    /// <summary>
    /// A label that supports data binding and can stretch to fill spare toolbar width.
    /// </summary>
    public class ToolStripLabelEx : ToolStripLabel, IBindableComponent, ISpringToolStripControl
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
                // While the field is null, the getter falls back to Parent's context when there
                // is a parent.
                if (this._bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;
                return this._bindingContext;
            }
            set
            {
                // Reference comparison, so reassigning the same instance is silent.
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
                // Created on first use and bound to this item.
                if (this._dataBindings == null)
                    this._dataBindings = new ControlBindingsCollection((IBindableComponent)this);
                return this._dataBindings;
            }
        }

        /// <summary>
        /// Specifies whether the ToolStripLabelEx dynamically expands to fill the remaining margin.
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
            // The spring rule replaces only the width; the height comes from the base.
            return SpringToolStripControlUtility.GetPreferredSize(this, base.GetPreferredSize(constrainingSize));

        }
    }
}
