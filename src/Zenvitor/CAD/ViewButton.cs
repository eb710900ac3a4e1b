using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Zenvitor.CAD
{
    /// <summary>
    /// Toolbar button with its image at the top and a caption below. Its width follows the caption.
    /// </summary>
    [DefaultEvent("Click")]
    public class ViewButton : UserControl
    {
        private bool mouseIsOn;
        private bool mouseIsDown;
        private IContainer components;
        private ToolTip toolTip;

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
        /// Starts at 32×32 scaled for the current DPI.
        /// </summary>
        public Size imageSize = DpiHelper.GetScaledSize(32, 32);

        private string title = "";

        /// <summary>
        /// 布局器
        /// </summary>
        static StringFormat titleFormat = new StringFormat();

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;

                    // Changing the caption re-measures and resizes the button.
                    UpdateWidth();
                }
            }
        }
        /// <summary>
        /// When set, the caption is yellow in every mouse state while the button is enabled.
        /// </summary>
        public bool IsVip { get; set; }
        /// <summary>
        /// 文本刷子
        /// </summary>
        static Brush normalTitleBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
        static Brush downTitleBrush = new SolidBrush(Color.FromArgb(0, 135, 220));
        static Brush hoverTitleBrush = new SolidBrush(Color.FromArgb(0, 166, 255));

        /// <summary>
        /// VIP文本刷子
        /// </summary>
        static Brush vipBrush = new SolidBrush(Color.FromArgb(255, 204, 0));


        /// <summary>
        /// 按钮图像
        /// </summary>
        public Image ImageNormal { get; set; }

        /// <summary>
        /// 按钮按下的图像
        /// </summary>
        public Image ImageDown { get; set; }

        /// <summary>
        /// 按钮悬停时的图像
        /// </summary>
        public Image ImageHover { get; set; }

        /// <summary>
        /// 设置按钮的图像
        /// </summary>
        public void SetImages(Image imgNormal, Image imgDown, Image imgHover)
        {
            ImageNormal = imgNormal;
            ImageDown = imgDown;
            ImageHover = imgHover;

            this.Invalidate();
        }

        /// <summary>
        /// 图片和文字的间隔
        /// </summary>
        static int spacingX = DpiHelper.GetScaledValue(10, ScaleXY.X);
        static int spacingY = DpiHelper.GetScaledValue(12, ScaleXY.Y);
        /// <summary>
        /// The caption height from this button's last UpdateWidth.
        /// </summary>
        int textHeight = 0;

        public ViewButton()
            : base()
        {
            InitializeComponent();

            // The whole face is painted in OnPaint. Double buffering with no separate background
            // erase avoids flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

           
            titleFormat.Alignment = StringAlignment.Center;
            titleFormat.LineAlignment = StringAlignment.Center;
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

            // The image is centred horizontally and pinned to the top edge.
            Rectangle imgBounds = new Rectangle((this.ClientRectangle.Width - this.ImageSize.Width)/2, 0, ImageSize.Width, ImageSize.Height);
            if (this.Enabled)
            {
                Image img = this.MouseIsDown ? this.ImageDown : this.MouseIsOn ? this.ImageHover : ImageNormal;
                if (img != null)
                {
                    e.Graphics.DrawImage(img, imgBounds);
                }
            }
            else
            {
                if (this.ImageNormal != null)
                {
                    e.Graphics.DrawImage(this.ImageNormal, imgBounds, 0, 0, this.ImageNormal.Width, this.ImageNormal.Height, GraphicsUnit.Pixel, DisableMask.DisabledImgAttr);
                }
            }

            if (!string.IsNullOrEmpty(Title))
            {
                // The caption box spans the full width and a third of the client height. It is
                // raised above the bottom by the text height plus spacingY.
                Rectangle titleBounds = new Rectangle(0, this.ClientRectangle.Bottom - textHeight - spacingY, this.Width, this.ClientRectangle.Height/3);
                // Disabled captions are white. Enabled ones are yellow for IsVip, otherwise
                // coloured by pressed, hover or normal state, with pressed taking priority.
                if (this.Enabled)
                {
                    if (this.IsVip)
                    {
                        e.Graphics.DrawString(Title, Fonts.Font12, vipBrush, titleBounds, titleFormat);
                    }
                    else
                    {
                        e.Graphics.DrawString(Title, Fonts.Font12, this.MouseIsDown ? downTitleBrush : this.MouseIsOn ? hoverTitleBrush : normalTitleBrush, titleBounds, titleFormat);
                    }
                }
                else
                {
                    e.Graphics.DrawString(Title, Fonts.Font12, normalTitleBrush, titleBounds, titleFormat);
                }
            }

            // The dotted outline is drawn only in the designer, so a button without an image is
            // still visible there.
            if(this.DesignMode)
            {
                using(Pen p = new Pen(Color.Black))
                {
                    p.DashStyle = DashStyle.Dot;
                    e.Graphics.DrawRectangle(p, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                }
            }

        }
        private void ViewButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Keeps the arrow cursor while the pointer is over the button.
            this.Cursor = Cursors.Default;
        }

        private void UpdateWidth()
        {
            using (Graphics g = this.CreateGraphics())
            { 
                // Measured with a 1000-pixel wrap width, so captions narrower than that stay on
                // one line. Example: spacingX 10, a 32-pixel image and a 50-pixel caption give a
                // width of 60.
                Size textSize = g.MeasureString(Title, Fonts.Font12, 1000, titleFormat).ToSize();
                this.textHeight = textSize.Height;
                this.Width = ViewButton.spacingX + Math.Max(ImageSize.Width, textSize.Width);
            }
            this.Invalidate();
        }
        public void SetToolTipText(string toolTipText)
        {
            // Null or empty text is passed as "", which shows no tooltip.
            this.toolTip.SetToolTip(this, String.IsNullOrEmpty(toolTipText) ? "" : toolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ViewButton
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "ViewButton";
            this.Size = new Size(32, 36);
            this.MouseMove += new MouseEventHandler(this.ViewButton_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
