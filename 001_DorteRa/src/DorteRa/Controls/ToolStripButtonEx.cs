/*
 * Extends the tool strip button with data-binding support and the Spring width option. It stores
 * its own binding context and falls back to the parent's while none is set. It raises
 * BindingContextChanged only when a different instance is assigned and creates its bindings
 * collection on first use. It hands its base preferred size to SpringToolStripControlUtility for
 * the spring width.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

// まぁ簡略化のため自分だけが使うならControlBindingCollection要らないとは思うけど
// いずれ使う第3者が使った場合、そこで落ちるからなー

namespace DorteRa.Controls
{
    public class ToolStripButtonEx : ToolStripButton, IBindableComponent, ISpringToolStripControl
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
                // While the field is null, the getter defers to Parent when one exists.
                if (this._bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;
                return this._bindingContext;
            }
            set
            {
                // The comparison is by reference, so re-assigning the same context raises nothing.
                // Assigning null clears the stored context, so the getter returns to the parent's.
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
                // Created on first access and then kept, so bindings added through it stay for the
                // life of the button.
                if (this._dataBindings == null)
                    this._dataBindings = new ControlBindingsCollection((IBindableComponent)this);
                return this._dataBindings;
            }
        }

        /// <summary>
        /// Specifies whether the ToolStripButtonEx dynamically expands to fill the remaining margin.
        /// </summary>
        [DefaultValue(false)]
        [Category("Spring")]
        public bool Spring
        {
            get { return _spring; }
            // The setter only stores the flag and starts no layout; the value takes effect the
            // next time the owner asks for preferred sizes.
            set { _spring = value; }
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Only the width can change; the height always comes from the base size.
            return SpringToolStripControlUtility.GetPreferredSize(this, base.GetPreferredSize(constrainingSize));
        }
    }
}
