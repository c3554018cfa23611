// Stand-in for DevComponents DotNetBar (namespace DevComponents.DotNetBar.Validator): the highlighter
// that marks a control, here by a green back colour.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Validator
{
    public enum eHighlightColor { None, Green }

    /// <summary>Marks controls with a highlight colour.</summary>
    public class Highlighter : Component
    {
        private readonly Dictionary<Control, Color> _backColors = new Dictionary<Control, Color>();

        /// <summary>The form whose controls are highlighted. Kept and not used.</summary>
        public Control ContainerControl { get; set; }

        /// <summary>Accepted and not used.</summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Green gives the control a light green back colour; None gives back the colour it had.
        /// </summary>
        public void SetHighlightColor(Control control, eHighlightColor color)
        {
            if (color == eHighlightColor.None)
            {
                if (_backColors.TryGetValue(control, out var backColor))
                {
                    control.BackColor = backColor;
                    _backColors.Remove(control);
                }
                return;
            }
            if (!_backColors.ContainsKey(control))
                _backColors[control] = control.BackColor;
            control.BackColor = Color.LightGreen;
        }
    }
}
