using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// A button that is only an image, with normal, hover and pressed states.
    /// </summary>
    [DefaultEvent("Click")]
    public class ImageButton : UserControl
    {
        private bool mouseIsOn;
        private bool mouseIsDown;
        private Size imageSize = DpiHelper.GetScaledSize(16, 16);

        public ImageButton()
        {
            // All painting happens in OnPaint with double buffering, so state changes don't
            // flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected bool MouseIsOn
        {
            get { return mouseIsOn; }
            set
            {
                // Repaints only on a real change, so repeated mouse events cause no extra paints.
                if (mouseIsOn != value)
                {
                    mouseIsOn = value;
                    Invalidate();
                }
            }
        }

        protected bool MouseIsDown
        {
            get { return mouseIsDown; }
            set
            {
                if (mouseIsDown != value)
                {
                    mouseIsDown = value;
                    Invalidate();
                }
            }
        }

        public Image ImageNormal { get; set; }

        public Image ImageHover { get; set; }

        public Image ImageDown { get; set; }

        public Size ImageSize
        {
            get { return imageSize; }
            set
            {
                imageSize = value;
                Invalidate();
            }
        }

        public void SetImages(Image imgNormal, Image imgHover, Image imgDown)
        {
            ImageNormal = imgNormal;
            ImageHover = imgHover;
            ImageDown = imgDown;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); MouseIsOn = true; }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); MouseIsOn = false; }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); MouseIsDown = true; }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); MouseIsDown = false; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Pressed wins over hover, and hover wins over normal. If the chosen state has no
            // image, nothing is drawn, even when another state has one.
            Image img = MouseIsDown ? ImageDown : MouseIsOn ? ImageHover : ImageNormal;
            if (img == null)
            {
                return;
            }
            // The image is centred, not scaled to the control: a 24x24 button with a 16x16 image
            // draws it at (4, 4). An image larger than the control gets a negative offset and is
            // cut off.
            Rectangle bounds = new Rectangle((Width - imageSize.Width) / 2, (Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
            if (Enabled)
            {
                e.Graphics.DrawImage(img, bounds);
            }
            else
            {
                // A disabled button shows the normal image through the disabled-look attributes,
                // or the state image when there is no normal image.
                e.Graphics.DrawImage(ImageNormal ?? img, bounds, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, DisableMask.DisabledImgAttr);
            }
        }
    }
}
