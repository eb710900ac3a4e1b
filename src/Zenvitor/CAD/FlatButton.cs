using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// A flat text button with back, border and text colours for the normal, hover and pressed
    /// states; the states are ImageButton's.
    /// </summary>
    public class FlatButton : ImageButton
    {
        private string titleText = "";

        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value;
                // Repaints so a new title shows at once.
                Invalidate();
            }
        }

        /// <summary>
        /// Unset colours are Color.Empty, whose alpha is 0, so the fill and border then draw
        /// nothing.
        /// </summary>
        public Color NormalBackColor { get; set; }
        public Color HoverBackColor { get; set; }
        public Color DownBackColor { get; set; }
        public Color NormalBorderColor { get; set; }
        public Color HoverBorderColor { get; set; }
        public Color DownBorderColor { get; set; }
        public Color NormalForeColor { get; set; }
        public Color HoverForeColor { get; set; }
        public Color DownForeColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Pressed wins over hover: while the mouse is down on the button, the Down colours
            // show.
            Color back = MouseIsDown ? DownBackColor : MouseIsOn ? HoverBackColor : NormalBackColor;
            Color border = MouseIsDown ? DownBorderColor : MouseIsOn ? HoverBorderColor : NormalBorderColor;
            Color fore = MouseIsDown ? DownForeColor : MouseIsOn ? HoverForeColor : NormalForeColor;
            using (Brush b = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(b, ClientRectangle);
            }
            using (Pen p = new Pen(border))
            {
                // Width - 1 and Height - 1 are used because a one-pixel pen draws one pixel past
                // the given size; the full size would lose the right and bottom edges.
                e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
            TextRenderer.DrawText(e.Graphics, TitleText, Font, ClientRectangle, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
