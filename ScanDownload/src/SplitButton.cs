using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScanDownload
{
    /// <summary>
    /// A button with a split part at its right edge. A left click on the split part shows the
    /// ContextMenuStrip below the button and raises no Click; a click elsewhere is a normal Click.
    /// </summary>
    public class SplitButton : Button
    {
        private const int SplitWidth = 20;

        public string ClickedImage { get; set; }
        public string DisabledImage { get; set; }
        public string FocusedImage { get; set; }
        public string HoverImage { get; set; }
        public string NormalImage { get; set; }

        /// <summary>
        /// Set while a press on the split part is under way, so its release raises no Click.
        /// </summary>
        private bool _splitPressed;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _splitPressed = e.Button == MouseButtons.Left && ContextMenuStrip != null && e.X >= Width - SplitWidth;
            if (_splitPressed)
            {
                ContextMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _splitPressed = false;
        }

        protected override void OnClick(EventArgs e)
        {
            if (_splitPressed)
            {
                _splitPressed = false;
                return;
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Without an image from the ImageList, an arrow marks the split part.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Image != null)
                return;
            int x = Width - SplitWidth / 2, y = Height / 2;
            e.Graphics.FillPolygon(Enabled ? Brushes.Black : Brushes.Gray,
                new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
        }
    }
}
