/*
 * Gives borderless dialogs (the designer sets no border) a painted title bar with a centred
 * caption and a close button that shows three states. The mouse handlers track whether the pointer
 * is over or pressed on the close button and repaint only that area. A click while over it closes
 * the form. A press anywhere else is handed to Windows as a caption drag, so the whole form works
 * as a title bar. On load, and after each resize, the top padding is set to the title height so
 * docked child controls sit below the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenvitor.WinApi.User32;
using System.Runtime.InteropServices;
using Zenvitor.CAD.Properties;

namespace Zenvitor.CAD
{
    public partial class HintForm : Form
    {
        /// <summary>
        /// The standard Win32 hit-test code for the caption. Sent with WM_NCLBUTTONDOWN, it makes
        /// Windows start a window move.
        /// </summary>
        private const int HTCAPTION = 2;

        /// <summary>
        /// The title height sets both the painted bar and the top padding in UpdateLayout.
        /// </summary>
        private Size titleSize = DpiHelper.GetScaledSize(600, 36);
        private Size btnCloseSize = DpiHelper.GetScaledSize(12, 12);

        private Brush titleBrush = new SolidBrush(Color.FromArgb(0xff, 211, 211, 211));
        private Brush backBrush = new SolidBrush(Color.FromArgb(0xff, 50, 50, 50));
        private static readonly Brush titleStringBrush = new SolidBrush(Color.FromArgb(0xfe, 51, 51, 51));

        /// <summary>
        /// Used as the close button's right margin and as the padding on each side of the caption
        /// text.
        /// </summary>
        private static readonly int gap = DpiHelper.GetScaledValue(14, ScaleXY.X);

        private StringFormat titleFormat = new StringFormat();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, // handle to destination window  
                                        int Msg,    // message  
                                        int wParam, // first message parameter  
                                        int lParam  // second message parameter  
                                        );

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        public Rectangle TitleRect
        {
            get
            {
                // The width comes from titleSize, not the form's current width.
                return new Rectangle(0, 0, titleSize.Width, titleSize.Height);
            }
        }

        public Rectangle BtnCloseRect
        {
            get
            {
                // Sits right-aligned and vertically centred in the title bar. With unscaled sizes
                // and a 600-wide form: x = 600 - 14 - 12 = 574, y = (36 - 12) / 2 = 12.
                return new Rectangle(Width - gap - btnCloseSize.Width, (titleSize.Height - btnCloseSize.Height) / 2, btnCloseSize.Width, btnCloseSize.Height);
            }
        }

        public Image ImageCloseNormal
        {
            get { return SvgImageHelper.GetImage(Zenvitor.CAD.Properties.Resources.closeNormal2, DpiHelper.GetScaledSize(12, 12)); }
        }
        public Image ImageCloseHover
        {
            get { return SvgImageHelper.GetImage(Zenvitor.CAD.Properties.Resources.closeHover, DpiHelper.GetScaledSize(12, 12)); }
        }
        public Image ImageCloseDown
        {
            get { return SvgImageHelper.GetImage(Zenvitor.CAD.Properties.Resources.closeDown, DpiHelper.GetScaledSize(12, 12)); }
        }

        private bool btnCloseMouseIsOn;

        public bool BtnCloseMouseIsOn
        {
            get { return btnCloseMouseIsOn; }
            set
            {
                if (btnCloseMouseIsOn != value)
                {
                    btnCloseMouseIsOn = value;

                    // Invalidating only the button rectangle repaints the icon without redrawing
                    // the whole form.
                    this.Invalidate(BtnCloseRect);
                }
            }
        }

        private bool btnCloseMouseIsDown;

        public bool BtnCloseMouseIsDown
        {
            get { return btnCloseMouseIsDown; }
            set
            {
                if (btnCloseMouseIsDown != value)
                {
                    btnCloseMouseIsDown = value;

                    this.Invalidate(BtnCloseRect);
                }
            }
        }

        private string titleText;

        public string TitleText
        {
            get { return titleText; }
            set
            {
                // Setting the text does not invalidate the form, so a new caption appears at the
                // next paint.
                if (titleText != value)
                {
                    titleText = value;
                }
            }
        }

        public HintForm()
        {
            InitializeComponent();

            Icon = ResMgr.Table.AppIcon;

            // Centres the caption inside the text rectangle built in OnPaint.
            titleFormat.Alignment = StringAlignment.Center;
            titleFormat.LineAlignment = StringAlignment.Center;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (BtnCloseRect.Contains(e.Location))
            {
                BtnCloseMouseIsDown = true;
            }
            else
            {
                BtnCloseMouseIsDown = false;

                // The form captured the mouse when the button went down. Releasing that capture
                // and posting a caption press lets Windows take over the drag as if the title bar
                // were pressed.
                ReleaseCapture();
                SendMessage(this.Handle, WindowMessage.WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (BtnCloseRect.Contains(e.Location))
            {
                BtnCloseMouseIsOn = true;
            }
            else
            {
                BtnCloseMouseIsOn = false;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Clears the pressed look on any release, even outside the button.
            BtnCloseMouseIsDown = false;
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Closing depends on the hover flag at click time. Any other click sets WindowState to
            // Normal.
            if (BtnCloseMouseIsOn)
            {
                this.Close();
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.FillRectangle(backBrush, ClientRectangle);
            e.Graphics.FillRectangle(titleBrush, TitleRect);

            System.Drawing.SizeF stringSize = e.Graphics.MeasureString(TitleText, Fonts.Font16);

            // The rectangle starts at x = 0 and is the text width plus a gap on each side.
            // Centring the caption in it places the text one gap in from the left edge.
            RectangleF rectText = new RectangleF(0, 0, stringSize.Width + gap * 2, titleSize.Height);
            e.Graphics.DrawString(TitleText, Fonts.Font16, titleStringBrush, rectText, titleFormat);

            // Pressed takes priority over hover, and hover over normal.
            Image img = BtnCloseMouseIsDown ? ImageCloseDown : (BtnCloseMouseIsOn ? ImageCloseHover : ImageCloseNormal);
            if (img != null)
                e.Graphics.DrawImage(img, BtnCloseRect);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateLayout();
            this.SizeChanged += (c, f) =>
            {
                UpdateLayout();
            };
        }

        void UpdateLayout()
        {
            // Padding follows the title height, so docked children such as a bottom panel fill
            // only the area under the bar.
            this.Padding = new Padding(0, TitleRect.Height, 0, 0);
        }
    }
}
