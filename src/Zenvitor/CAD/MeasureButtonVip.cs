using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using log4net;

namespace Zenvitor.CAD
{
    /// <summary>
    /// Toolbar button that paints its own image and caption. The caption colour follows
    /// Unlocked, which by default is the account's activation state.
    /// </summary>
    [DefaultEvent("Click")]
    public class MeasureButtonVip : UserControl
    {
        private bool mouseIsOn;
        private bool mouseIsDown;
        private IContainer components;

        public MeasureButtonVip()
            : base()
        {
            InitializeComponent();

            // The whole face is painted in OnPaint. Double buffering with no separate background
            // erase keeps hover and press repaints from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

            // Activation can change while the button is on screen. Repainting re-reads
            // Unlocked for the caption colour.
            Account.PassportActivatedStatusChanged += new Action(() => { UpdateOrderShow(); });
        }
        /// <summary>
        /// Whether the caption shows the unlocked colour.
        /// </summary>
        protected virtual bool Unlocked
        {
            get { return Account.IsActived; }
        }

        private void UpdateOrderShow()
        {
            this.Invalidate();
        }

        [DefaultValue(typeof(Size), "24, 24")]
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

        /// <summary>
        /// Setters repaint only on a real change, so repeated mouse events do not queue extra
        /// paints.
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
        /// 未激活文本刷子
        /// </summary>
        static Brush notVipBrush = new SolidBrush(Color.FromArgb(255, 204, 0));

        /// <summary>
        /// 普通文本刷子
        /// </summary>
        static Brush normalTitleBrush = new SolidBrush(Color.FromArgb(224, 224, 224));

        public Image ImageNormal { get; set; }

        public Image ImageDown { get; set; }

        public Image ImageHover { get; set; }

        public void SetImages(Image imgNormal, Image imgDown, Image imgHover)
        {
            ImageNormal = imgNormal;
            ImageDown = imgDown;
            ImageHover = imgHover;

            this.Invalidate();
        }
        /// <summary>
        /// 边框笔
        /// </summary>
        static Pen borderPen = new Pen(Color.FromArgb(0x1f, 0x1f, 0x1f));
        static Brush backBrush = new SolidBrush(Color.FromArgb(0x42, 0x42, 0x42));
        /// <summary>
        /// 文本布局器
        /// </summary>
        static StringFormat titleFormat = new StringFormat()
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center,
        };
        /// <summary>
        /// Starts at 24×24 scaled for the current DPI, while the designer default above is the
        /// unscaled size.
        /// </summary>
        Size imageSize = DpiHelper.GetScaledSize(24, 24);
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

            // Hover or press fills the whole face; otherwise only a top separator line is drawn.
            if (this.MouseIsDown || this.MouseIsOn)
            {
                Rectangle clientBounds = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Top, this.ClientRectangle.Width, this.ClientRectangle.Height );
                e.Graphics.FillRectangle(backBrush, clientBounds);
            }
            else
            {
                e.Graphics.DrawLine(borderPen, this.ClientRectangle.X, this.ClientRectangle.Top, this.ClientRectangle.Width, this.ClientRectangle.Top);
            }
            // The face is split into halves: the image is centred in the left half and the title
            // in the right half. Example: a 120×40 client with a 24×24 image puts the image at
            // (18, 8); a 40×16 title lands at (70, 12).
            int centerX = this.ClientRectangle.Width / 2;
            int centerY = this.ClientRectangle.Height / 2;
            Rectangle imgBounds = new Rectangle((centerX - imageSize.Width) / 2, centerY - ImageSize.Height / 2, ImageSize.Width, ImageSize.Height);
            if (this.Enabled)
            {
                // Pressed wins over hover. If the image for the current state is null, nothing is
                // drawn; there is no fallback to ImageNormal.
                Image img = this.MouseIsDown ? this.ImageDown : this.MouseIsOn ? this.ImageHover : ImageNormal;
                if (img != null)
                {
                    e.Graphics.DrawImage(img, imgBounds);
                }
            }
            else
            {
                // When disabled, ImageNormal is always used and drawn through the shared disabled
                // attributes, whatever the mouse state.
                if (this.ImageNormal != null)
                {
                    e.Graphics.DrawImage(this.ImageNormal, imgBounds, 0, 0, this.ImageNormal.Width, this.ImageNormal.Height, GraphicsUnit.Pixel, DisableMask.DisabledImgAttr);
                }
            }

            if (!string.IsNullOrEmpty(Title))
            {
                SizeF titleSize = e.Graphics.MeasureString(Title, Fonts.Font12);
                RectangleF titleBounds = new RectangleF(centerX + (centerX - titleSize.Width) / 2, centerY - titleSize.Height / 2, titleSize.Width, titleSize.Height);
                // The caption is light grey while Unlocked and yellow otherwise.
                e.Graphics.DrawString(Title, Fonts.Font12, Unlocked? normalTitleBrush:notVipBrush, titleBounds, titleFormat);
            
            }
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
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
