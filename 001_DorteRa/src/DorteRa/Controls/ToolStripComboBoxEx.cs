/*
 * Wraps the hosted ComboBox so that its SelectionChangeCommitted and SelectedValueChanged events
 * are raised again with this tool strip item as sender. The binding context, its change event and
 * the data bindings are all forwarded straight to the ComboBox. Handlers are attached when the
 * host subscribes to the control's events and detached when it unsubscribes, so the two overrides
 * work as a pair. Spring width works as in the other Ex items, through
 * SpringToolStripControlUtility.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    public class ToolStripComboBoxEx : ToolStripComboBox, IBindableComponent, ISpringToolStripControl
    {
        /// <summary>
        /// Backing delegates for the two re-raised events; each stays null until a handler is
        /// added.
        /// </summary>
        private EventHandler _selectionChangeCommitted;
        private EventHandler _selectedValueChanged;
        private bool _spring;

        [Category("ComboBox")]
        public event EventHandler SelectionChangeCommitted
        {
            add
            {
                this._selectionChangeCommitted += value;
            }
            remove
            {
                this._selectionChangeCommitted -= value;
            }
        }

        [Category("ComboBox")]
        public event EventHandler SelectedValueChanged
        {
            add
            {
                this._selectedValueChanged += value;
            }
            remove
            {
                this._selectedValueChanged -= value;
            }
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            ComboBox comboBox = (ComboBox)control;

            // The handlers are instance methods of this item, so the new delegates built in the
            // unsubscribe override compare equal to these and remove them.
            comboBox.SelectionChangeCommitted += new EventHandler(comboBox_OnSelectionChangeCommitted);
            comboBox.SelectedValueChanged += new EventHandler(comboBox_SelectedValueChanged);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            ComboBox comboBox = (ComboBox)control;

            comboBox.SelectionChangeCommitted -= new EventHandler(comboBox_OnSelectionChangeCommitted);
            comboBox.SelectedValueChanged -= new EventHandler(comboBox_SelectedValueChanged);

        }

        private void comboBox_OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this._selectionChangeCommitted != null)
            {
                // The sender becomes this item instead of the ComboBox; the original EventArgs is
                // passed on unchanged.
                this._selectionChangeCommitted((object)this, e);
            }
        }

        private void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this._selectedValueChanged != null)
            {
                this._selectedValueChanged((object)this, e);
            }
        }

        public event EventHandler BindingContextChanged
        {
            add
            {
                // Subscribers are stored on the ComboBox itself, so the event is raised by the
                // ComboBox rather than by this item.
                this.ComboBox.BindingContextChanged += value;
            }
            remove
            {
                this.ComboBox.BindingContextChanged -= value;
            }
        }

        public BindingContext BindingContext
        {
            get
            {
                return this.ComboBox.BindingContext;
            }
            set
            {
                this.ComboBox.BindingContext = value;
            }
        }

        public ControlBindingsCollection DataBindings
        {
            get
            {
                // This item has no collection of its own; bindings added here belong to the
                // ComboBox's collection.
                return this.ComboBox.DataBindings;
            }
        }

        /// <summary>
        /// Specifies whether the ToolStripComboBoxEx dynamically expands to fill the remaining margin.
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
            // Only the width can change; the height always comes from the base size.
            return SpringToolStripControlUtility.GetPreferredSize(this, base.GetPreferredSize(constrainingSize));
        }
    }
}
