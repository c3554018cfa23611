// Stand-in for DevComponents DotNetBar (namespace DevComponents.DotNetBar): the buttons, labels,
// panels and tooltips the scan dialogs use, built on the plain WinForms controls. Colour schemes,
// corner types, borders and gradients are kept as given and not drawn.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Enums

    public enum eBorderType { SingleLine }

    public enum eButtonColor { BlueWithBackground, Flat }

    /// <summary>CheckBox draws a plain check box; RadioButton makes the box one of a group.</summary>
    public enum eCheckBoxStyle { CheckBox, RadioButton }

    public enum eColorSchemePart { PanelBackground, PanelBackground2, PanelBorder, PanelText }

    public enum eCornerType { Rounded, Square }

    public enum eDotNetBarStyle { Metro, Office2007, StyleManagerControlled }

    public enum eStyleBorderType { Solid }

    public enum eStyleTextAlignment { Near }

    public enum eTooltipColor { Default, System }

    #endregion

    #region Style objects

    /// <summary>
    /// Background style of the check boxes and labels, and the styles of the group panels.
    /// Accepted and not drawn.
    /// </summary>
    public class BoxStyle
    {
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        public int PaddingBottom { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    /// <summary>A colour given either directly or as a part of the colour scheme. Not drawn.</summary>
    public class SchemeColor
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Style of a <see cref="PanelEx"/>. Accepted and not drawn.</summary>
    public class PanelExStyle
    {
        public StringAlignment Alignment { get; set; }
        public StringAlignment LineAlignment { get; set; }
        public SchemeColor BackColor1 { get; } = new SchemeColor();
        public SchemeColor BackColor2 { get; } = new SchemeColor();
        public SchemeColor BorderColor { get; } = new SchemeColor();
        public SchemeColor ForeColor { get; } = new SchemeColor();
        public eBorderType Border { get; set; }
        public Font Font { get; set; }
        public int GradientAngle { get; set; }
    }

    #endregion

    #region Controls

    /// <summary>A plain button; the colour table and style are not drawn.</summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>A plain label; the background style, style and alignments are not drawn.</summary>
    public class LabelX : Label
    {
        public BoxStyle BackgroundStyle { get; } = new BoxStyle();
        public eDotNetBarStyle Style { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
    }

    /// <summary>A plain panel; its canvas colour, scheme and style are not drawn.</summary>
    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public PanelExStyle Style { get; } = new PanelExStyle();
    }

    #endregion

    #region Tooltips

    /// <summary>The header and body text of a tooltip set through <see cref="SuperTooltip"/>.</summary>
    public class SuperTooltipInfo
    {
        public SuperTooltipInfo()
        {
        }

        /// <summary>
        /// The footer, images, colour and size are not shown.
        /// </summary>
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage,
            eTooltipColor color, bool headerVisible, bool footerVisible, Size customSize)
        {
            HeaderText = headerText;
            BodyText = bodyText;
            HeaderVisible = headerVisible;
            FooterVisible = footerVisible;
        }

        public bool HeaderVisible { get; set; }
        public bool FooterVisible { get; set; }
        public string HeaderText { get; set; }
        public string BodyText { get; set; }
    }

    /// <summary>Shows a <see cref="SuperTooltipInfo"/> as a control's tooltip.</summary>
    public class SuperTooltip : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();

        /// <summary>Accepted and not used.</summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Shows the header (when visible) above the body as the control's tooltip; null removes it.
        /// </summary>
        public void SetSuperTooltip(Control control, SuperTooltipInfo info)
        {
            if (info == null)
            {
                _toolTip.SetToolTip(control, null);
                return;
            }
            var text = info.HeaderVisible && !string.IsNullOrEmpty(info.HeaderText)
                ? info.HeaderText + "\n" + info.BodyText
                : info.BodyText;
            _toolTip.SetToolTip(control, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    #endregion
}
