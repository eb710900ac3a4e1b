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
        protected bool mouseIsOn;
        protected bool mouseIsDown;
        private Size imageSize = DpiHelper.GetScaledSize(16, 16);

        public ImageButton()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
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

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); mouseIsOn = true; Invalidate(); }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); mouseIsOn = false; Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); mouseIsDown = true; Invalidate(); }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); mouseIsDown = false; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image img = mouseIsDown ? ImageDown : mouseIsOn ? ImageHover : ImageNormal;
            if (img == null)
            {
                return;
            }
            Rectangle bounds = new Rectangle((Width - imageSize.Width) / 2, (Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
            if (Enabled)
            {
                e.Graphics.DrawImage(img, bounds);
            }
            else
            {
                e.Graphics.DrawImage(ImageNormal ?? img, bounds, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, DisableMask.DisabledImgAttr);
            }
        }
    }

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

        public new void SetImages(Image imgNormal, Image imgDown, Image imgHover)
        {
            base.SetImages(imgNormal, imgHover, imgDown);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
            SizeF titleSize = e.Graphics.MeasureString(Title, Fonts.Font12);
            int left = (int)(Width - ImageSize.Width - 6 - titleSize.Width) / 2;
            if (ImageNormal != null)
            {
                e.Graphics.DrawImage(ImageNormal, new Rectangle(left, (Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height));
            }
            e.Graphics.DrawString(Title, Fonts.Font12, titleBrush, left + ImageSize.Width + 6, (Height - titleSize.Height) / 2);
        }
    }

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
                Invalidate();
            }
        }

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
            Color back = mouseIsDown ? DownBackColor : mouseIsOn ? HoverBackColor : NormalBackColor;
            Color border = mouseIsDown ? DownBorderColor : mouseIsOn ? HoverBorderColor : NormalBorderColor;
            Color fore = mouseIsDown ? DownForeColor : mouseIsOn ? HoverForeColor : NormalForeColor;
            using (Brush b = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(b, ClientRectangle);
            }
            using (Pen p = new Pen(border))
            {
                e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
            TextRenderer.DrawText(e.Graphics, TitleText, Font, ClientRectangle, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>
    /// The find dialog's search box: a text box and a find button; Enter finds too.
    /// </summary>
    public class FindTextBox : UserControl
    {
        public delegate void FindButtonClickEventHandler(object sender, EventArgs e);

        public event FindButtonClickEventHandler FindButtonClick = delegate { };

        private readonly TextBox txtContent = new TextBox();
        private readonly Button btnFind = new Button();

        public FindTextBox()
        {
            txtContent.BorderStyle = BorderStyle.FixedSingle;
            txtContent.Dock = DockStyle.Fill;
            txtContent.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    FindButtonClick(this, EventArgs.Empty);
                }
            };
            btnFind.Text = "\u2315";
            btnFind.Dock = DockStyle.Right;
            btnFind.Width = DpiHelper.GetScaledValue(32, ScaleXY.X);
            btnFind.FlatStyle = FlatStyle.Flat;
            btnFind.Click += (s, e) => FindButtonClick(this, EventArgs.Empty);
            Controls.Add(txtContent);
            Controls.Add(btnFind);
            Height = txtContent.PreferredHeight;
        }

        public string Content
        {
            get { return txtContent.Text; }
            set { txtContent.Text = value; }
        }
    }
}
