using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// An ImageButton with a caption right of the image, as the layer dialog's Open all and
    /// Close all.
    /// </summary>
    public class ViewButtonExtend : ImageButton
    {
        private static readonly Pen borderPen = new Pen(Color.FromArgb(112, 112, 112));
        private static readonly Brush titleBrush = new SolidBrush(Color.White);
        private string title = "";

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                Invalidate();
            }
        }

        /// <summary>
        /// base.OnPaint is not called, so only ImageNormal is drawn, never the hover, pressed or
        /// disabled look.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
            SizeF titleSize = e.Graphics.MeasureString(Title, Fonts.Font12);
            // The image, a 6-pixel gap and the title are centred as one block: width 120, image 16
            // and title 50 give left = (120-16-6-50)/2 = 24.
            int left = (int)(Width - ImageSize.Width - 6 - titleSize.Width) / 2;
            if (ImageNormal != null)
            {
                e.Graphics.DrawImage(ImageNormal, new Rectangle(left, (Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height));
            }
            e.Graphics.DrawString(Title, Fonts.Font12, titleBrush, left + ImageSize.Width + 6, (Height - titleSize.Height) / 2);
        }
    }
}
