/*
 * Extends the tool strip text box with data binding, the Spring width option and a placeholder
 * text, SubText, drawn in SubTextColor while the box is empty and unfocused. The placeholder works
 * by switching the hosted TextBox's UserPaint style through reflection. With the style on,
 * TextBox_Paint draws SubText; with it off, the box is drawn normally again. The Enter, Leave and
 * TextChanged handlers wired in the constructor decide which mode applies, and each change of mode
 * recreates the TextBox handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    public class ToolStripTextBoxEx : ToolStripTextBox, IBindableComponent, ISpringToolStripControl
    {
        private BindingContext _bindingContext;

        private ControlBindingsCollection _dataBindings;
        private EventHandler _bindingContextChanged;
        private bool _spring;
        /// <summary>
        /// Mirrors the UserPaint style last applied to the TextBox, so the style and the handle are
        /// only touched on a real change.
        /// </summary>
        private bool _userPaint;
        private string _subText;
        /// <summary>
        /// Placeholder colour; changing it invalidates the TextBox so a visible placeholder is
        /// redrawn.
        /// </summary>
        private System.Drawing.Color _subTextColor = System.Drawing.Color.DeepSkyBlue;
        private EventHandler _subTextChanged;
        private EventHandler _subTextColorChanged;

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
                // While the field is null, the getter defers to Parent when there is one.
                if (this._bindingContext == null && this.Parent != null)
                    return this.Parent.BindingContext;
                return this._bindingContext;
            }
            set
            {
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

        /// <summary>
        /// Specifies whether the ToolStripTextBoxEx dynamically expands to fill the remaining margin.
        /// </summary>
        [Category("Spring")]
        [DefaultValue(false)]
        public bool Spring
        {
            get { return _spring; }
            set { _spring = value; }
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            return SpringToolStripControlUtility.GetPreferredSize(this, base.GetPreferredSize(constrainingSize));
        }

        private bool UserPaint
        {
            get
            {
                return _userPaint;
            }
            set
            {
                // Equal values are skipped because each change recreates the TextBox's handle.
                if (UserPaint != value)
                {
                    _userPaint = value;
                    TextBoxSetUserPaintStyle(value);
                }
            }
        }

        [DefaultValue(null)]
        [Category("Ex")]
        public string SubText
        {
            get
            {
                return _subText;
            }
            set
            {
                if (_subText != value)
                {
                    _subText = value;
                    // The repaint shows the new placeholder at once, but it is only drawn while
                    // UserPaint is on.
                    this.TextBox.Invalidate();

                    if (_subTextChanged != null)
                    {
                        this._subTextChanged((object)this, new EventArgs());
                    }
                }
            }
        }

        [Category("Ex")]
        public System.Drawing.Color SubTextColor
        {
            get
            {
                return _subTextColor;
            }
            set
            {
                if (_subTextColor != value)
                {
                    _subTextColor = value;
                    this.TextBox.Invalidate();

                    if (_subTextColorChanged != null)
                    {
                        this._subTextColorChanged((object)this, new EventArgs());
                    }
                }
            }
        }

        [Category("Ex")]
        public event EventHandler SubTextChanged
        {
            add
            {
                this._subTextChanged += value;
            }
            remove
            {
                this._subTextChanged -= value;
            }
        }

        [Category("Ex")]
        public event EventHandler SubTextColorChanged
        {
            add
            {
                this._subTextColorChanged += value;
            }
            remove
            {
                this._subTextColorChanged -= value;
            }
        }

        public ToolStripTextBoxEx()
        {
            this.TextBox.Enter += new EventHandler(TextBox_Enter);
            this.TextBox.Leave += new EventHandler(TextBox_Leave);
            this.TextBox.Paint += new PaintEventHandler(TextBox_Paint);
            this.TextBox.TextChanged += new EventHandler(TextBox_TextChanged);

            // Starts in placeholder mode; entering the box or setting non-empty text switches it
            // off.
            this.UserPaint = true;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // This also covers text set from code. Example: clearing Text on an unfocused box
            // turns UserPaint on and brings SubText back, while any text, or any change while
            // focused, turns it off.
            if (string.IsNullOrEmpty(this.TextBox.Text) && this.TextBox.Focused == false)
            {
                this.UserPaint = true;
            }
            else
            {
                this.UserPaint = false;
            }
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            // Focus always hides the placeholder so typing is drawn normally.
            this.UserPaint = false;
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            // On leaving, the placeholder returns only if the box is empty; otherwise UserPaint
            // stays off from Enter.
            if (string.IsNullOrEmpty(this.TextBox.Text))
            {
                this.UserPaint = true;
            }
        }

        private void TextBox_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;

            // Draws only SubText, not the box's own text. The handlers keep UserPaint on only
            // while Text is empty.
            using (System.Drawing.Brush fg = new System.Drawing.SolidBrush(SubTextColor))
            {
                // Works on a clone so the alignment changes stay off the shared GenericDefault
                // format. The placeholder is left-aligned and vertically centred in the client
                // rectangle.
                using (System.Drawing.StringFormat f = (System.Drawing.StringFormat)System.Drawing.StringFormat.GenericDefault.Clone())
                {
                    f.Alignment = System.Drawing.StringAlignment.Near;
                    f.LineAlignment = System.Drawing.StringAlignment.Center;
                    g.DrawString(this.SubText, this.Font, fg, TextBox.ClientRectangle, f);
                }
            }
        }

        private void TextBoxSetUserPaintStyle(bool b)
        {
            TextBoxSetUserPaintStyle(b, true);
        }

        private void TextBoxSetUserPaintStyle(bool b, bool recreate)
        {
            // SetStyle is reached through reflection with non-public binding flags; if it is not
            // found, the style step is skipped without error.
            MethodInfo mi = this.TextBox.GetType().GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            
            if (mi != null)
            {
                mi.Invoke(TextBox,new object[]{ControlStyles.UserPaint, b});
            }

            // Recreating the handle is what applies the changed style. The single-argument
            // overload always asks for it.
            if (recreate == true)
            {
                mi = this.TextBox.GetType().GetMethod("RecreateHandle", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                if (mi != null)
                {
                    mi.Invoke(TextBox, new object[0]);
                }
            }
        }

    }
}
