/*
 * A custom-painted button that draws one image centered at the top, an optional title beneath it,
 * and a disabled look when Enabled is false. The setters for image size, title, and hover and
 * press state repaint only when the value actually changes. All drawing happens in OnPaint, with
 * double buffering switched on in the constructor. The brushes and the centered StringFormat are
 * static, so every instance shares them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public class ViewButtonBuy : UserControl
    {

        private static Brush buyBrush = new SolidBrush(Color.FromArgb(255, 204, 0));
        private static Brush normalTitleBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
        private static Brush downTitleBrush = new SolidBrush(Color.FromArgb(0, 135, 220));
        private static Brush hoverTitleBrush = new SolidBrush(Color.FromArgb(0, 166, 255));
        private static StringFormat titleFormat;

        /// <summary>
        /// The field starts at the size DpiHelper.GetScaledSize returns for 32 × 32. The ImageSize
        /// setter repaints only when the new size differs.
        /// </summary>
        public Size imageSize = Quarotec.CAD.DpiHelper.GetScaledSize(32, 32);
        [DefaultValue(typeof(Size), "32, 32")]
        public Size ImageSize
        {
            get { return imageSize; }
            set
            {
                if (imageSize != value)
                {
                    imageSize = value;
                    this.Invalidate();
                }
            }
        }

        private bool mouseIsOn;
        private bool mouseIsDown;

        /// <summary>
        /// Set by the mouse enter, leave, down and up overrides; each real change triggers a
        /// repaint.
        /// </summary>
        private bool MouseIsOn
        {
            get { return mouseIsOn; }
            set
            {
                if (mouseIsOn != value)
                {
                    mouseIsOn = value;
                    this.Invalidate();
                }
            }
        }

        private bool MouseIsDown
        {
            get { return mouseIsDown; }
            set
            {
                if (mouseIsDown != value)
                {
                    mouseIsDown = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Assigning ImageNormal directly does not repaint; SetImages sets it and then invalidates.
        /// </summary>
        public Image ImageNormal { get; set; }

        private string title = "";
        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Builds the shared StringFormat once, centering the title both horizontally and
        /// vertically inside its rectangle.
        /// </summary>
        static ViewButtonBuy()
        {
            titleFormat = new StringFormat();
            titleFormat.Alignment = StringAlignment.Center;
            titleFormat.LineAlignment = StringAlignment.Center;
        }

        public void SetImages(Image imgNormal)
        {
            ImageNormal = imgNormal;
            this.Invalidate();
        }

        public ViewButtonBuy()
        {
            InitializeComponent();
            // UserPaint together with AllPaintingInWmPaint and OptimizedDoubleBuffer sends all
            // drawing through OnPaint into an off-screen buffer. This skips the separate
            // background erase, which would otherwise flicker on every Invalidate.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MouseIsOn = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseIsOn = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseIsDown = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseIsDown = false;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The image rectangle is centered horizontally at the top. In a 100-pixel-wide control
            // with a 32 × 32 image, it spans x 34 to 66 and y 0 to 32.
            Rectangle rect = new Rectangle((ClientRectangle.Width - this.ImageSize.Width) / 2, 0, this.ImageSize.Width, this.ImageSize.Height);

            if (this.Enabled)
            {
                Image img = this.ImageNormal;
                if (img != null)
                {
                    e.Graphics.DrawImage(img, rect);
                }
            }
            else
            {
                if (this.ImageNormal != null)
                {
                    // A disabled button draws the whole source image through
                    // DisableMask.DisabledImgAttr instead of drawing it plainly.
                    e.Graphics.DrawImage(ImageNormal, rect, 0, 0, ImageNormal.Width, ImageNormal.Height, GraphicsUnit.Pixel, Quarotec.CAD.DisableMask.DisabledImgAttr);
                }
            }
            
            if (!string.IsNullOrEmpty(Title))
            {  
                // The title band starts 5 pixels below the image and is one third of the client
                // height tall. With a 32-pixel image in a 90-pixel-high control, it spans y 37 to
                // 67.
                Rectangle titleRect = new Rectangle(0, rect.Bottom + 5, this.Width, this.ClientRectangle.Height / 3);            
                e.Graphics.DrawString(this.Title, Quarotec.CAD.Fonts.Font12, buyBrush, titleRect, titleFormat);
            }

            // The mask is painted after the image and the title, so it covers both.
            if (!this.Enabled)
            {
                e.Graphics.FillRectangle(Quarotec.CAD.DisableMask.DisabledMaskBrush, ClientRectangle);
            }

            if (this.DesignMode)
            {
                using (Pen penBorder = new Pen(Color.Black))
                {
                    penBorder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    // Width and height are reduced by 1 so that the dotted outline's right and
                    // bottom edges fall inside the client area.
                    e.Graphics.DrawRectangle(penBorder, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
