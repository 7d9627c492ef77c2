using System.ComponentModel;
using System.Drawing;

namespace IconResourceComponent
{
    /// <summary>
    /// Deriving from Component lets the designer host it and serialize Icon.
    /// </summary>
    public class IconResourceComponent : Component
    {
        /// <summary>
        /// Stays null until assigned; the setter accepts null, so readers must handle a missing
        /// icon.
        /// </summary>
        private Icon _icon;

        /// <summary>
        /// Default icon which component will provides.
        /// </summary>
        /// <value>
        /// The default icon.
        /// </value>
        [DefaultValue(null)]
        public Icon Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
    }
}
