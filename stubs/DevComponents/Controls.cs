// Stand-in for DevComponents DotNetBar (namespace DevComponents.DotNetBar.Controls): check boxes that
// can act as radio buttons, combo boxes that list their items by text, a data grid and a group
// panel, built on the plain WinForms controls. Styles are kept as given and not drawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A check box. With <see cref="CheckBoxStyle"/> set to RadioButton it is one of a group: the
    /// radio-style CheckBoxX siblings in the same parent form the group, checking one unchecks the
    /// others, and clicking a checked one leaves it checked.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        public BoxStyle BackgroundStyle { get; } = new BoxStyle();

        /// <summary>Accepted and not drawn.</summary>
        public Image CheckBoxImageChecked { get; set; }

        public eCheckBoxStyle CheckBoxStyle { get; set; }

        /// <summary>The value the box stands for when checked. Kept and not used.</summary>
        public object CheckValue { get; set; }

        public eDotNetBarStyle Style { get; set; }

        /// <summary>
        /// The siblings are unchecked first, so their CheckedChanged is raised before this box's own.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton && Checked && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    if (c != this && c is CheckBoxX other && other.CheckBoxStyle == eCheckBoxStyle.RadioButton)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton && Checked && AutoCheck)
            {
                AutoCheck = false;
                base.OnClick(e);
                AutoCheck = true;
                return;
            }
            base.OnClick(e);
        }
    }

    /// <summary>
    /// A combo box. Owner-drawn lists show each item's text (DisplayMember, else ToString).
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                using (var brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, brush, e.Bounds);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>A plain data grid.</summary>
    public class DataGridViewX : DataGridView
    {
    }

    /// <summary>A bordered panel; its caption, canvas colour, scheme and styles are not drawn.</summary>
    public class GroupPanel : Panel
    {
        public GroupPanel()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public BoxStyle Style { get; } = new BoxStyle();
        public BoxStyle StyleMouseDown { get; } = new BoxStyle();
        public BoxStyle StyleMouseOver { get; } = new BoxStyle();
    }
}
