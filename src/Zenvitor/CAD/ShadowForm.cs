/*
 * A borderless form that sits one pixel up and left of a FrameForm and is two pixels larger,
 * filling itself with a dark brush so it shows as a thin border around that form. It takes
 * ownership of the frame form and follows the frame's SizeChanged to keep that margin. Mouse moves
 * over its edges pick a resize hit-test code and cursor, and a mouse-down passes that code to
 * Windows so the system carries out the resize. Its own Resize raises ShadowSizeChanged for
 * listeners.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenvitor.WinApi.User32;

namespace Zenvitor.CAD {
    public class ShadowForm : Form {
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public extern static int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public extern static bool ReleaseCapture();

        /// <summary>
        /// The framed form; this form becomes its owner and follows its size.
        /// </summary>
        FrameForm frameForm;
        const int HTCAPTION = 2;
        const int HTLEFT = 10;
        const int HTRIGHT = 11;
        const int HTTOP = 12;
        const int HTTOPLEFT = 13;
        const int HTTOPRIGHT = 14;
        const int HTBOTTOM = 15;
        const int HTBOTTOMLEFT = 16;
        const int HTBOTTOMRIGHT = 17;
        /// <summary>
        /// Hit-test code from the last mouse move, or 0 when the pointer is on no edge; OnMouseDown
        /// reads it.
        /// </summary>
        int mResult;

        System.ComponentModel.IContainer components = null;
        public delegate void ShadowFormSizeChangedHandler(ShadowForm sender);

        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check.
        /// </summary>
        public event ShadowFormSizeChangedHandler ShadowSizeChanged = delegate { };




        /// <summary>
        /// Static, so it is shared by every instance; OnPaint fills the whole client area with it.
        /// </summary>
        static Brush borderBrush = new SolidBrush(Color.FromArgb(254, 51, 51, 51));



        /// <summary>
        /// Constructor
        /// </summary>
        public ShadowForm(FrameForm frameForm) {
            InitializeComponent();
            this.frameForm = frameForm;
            // User painting with double buffering, so the full-area fill in OnPaint is drawn
            // off-screen before being shown.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackgroundImage = frameForm.BackgroundImage;
            // An owned window stays above its owner, so the frame sits on top of this form and its
            // border shows around it.
            frameForm.Owner = this;
            BackgroundImageLayout = ImageLayout.Stretch;

            frameForm.SizeChanged += (object c, EventArgs e) => {
                OnFramSizeChanged();
            };
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The 1-pixel offset pairs with the +2 size: a frame at (100,50) sized 400x300 gets a
            // shadow at (99,49) sized 402x302, leaving one pixel on each side.
            Location = new System.Drawing.Point(frameForm.Location.X - 1, frameForm.Location.Y - 1);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            e.Graphics.FillRectangle(borderBrush, this.ClientRectangle);
        }


        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            ReleaseCapture();
            // ReleaseCapture must come first: the mouse-down leaves this form holding capture, and
            // Windows would not start its own resize loop while it is held. The non-client
            // left-button-down message is sent with the hit-test code so Windows resizes as if an
            // edge were grabbed. A code of 0 means the pointer is on no edge, so nothing is sent.
            if (mResult != 0) SendMessage(this.Handle, WindowMessage.WM_NCLBUTTONDOWN, mResult , 0);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            SetMResultByLocation(e.Location);
        }





        void OnFramSizeChanged() {
            // Adds one pixel per side to match the offset applied in OnLoad.
            Size = new Size(frameForm.Size.Width + 2, frameForm.Size.Height + 2);
        }



        /// <summary>
        /// Corners are tested first, each inside a small square at the client corner, then the
        /// edges; the first match wins. For example, with ClientSize 402x302, the point (401,1)
        /// meets X &gt;= 400 and Y &lt;= 2, so it gives HTTOPRIGHT with a diagonal cursor. The top
        /// and left edges require row or column 0 exactly, while the right and bottom accept
        /// anything from Width-2 or Height-2 outward.
        /// </summary>
        void SetMResultByLocation(Point point) {
            if (point.X <= 2 && point.Y <= 2) {
                mResult = HTTOPLEFT;
                this.Cursor = Cursors.SizeNWSE;
                return;
            }
            else if (point.X >= ClientSize.Width - 2 && point.Y <= 2) {
                mResult = HTTOPRIGHT;
                this.Cursor = Cursors.SizeNESW;
                return;
            }
            else if (point.X <= 2 && point.Y >= ClientSize.Height - 2) {
                mResult = HTBOTTOMLEFT;
                this.Cursor = Cursors.SizeNESW;
                return;
            }
            else if (point.X >= ClientSize.Width - 2 && point.Y >= ClientSize.Height - 2) {
                mResult = HTBOTTOMRIGHT;
                this.Cursor = Cursors.SizeNWSE;
                return;
            }
            else if (point.X <= ClientSize.Width && point.Y == 0) {
                mResult = HTTOP;
                this.Cursor = Cursors.SizeNS;
                return;
            }
            else if (point.X == 0 && point.Y <= ClientSize.Height - 2) {
                mResult = HTLEFT;
                this.Cursor = Cursors.SizeWE;
                return;
            }
            else if (point.X >= ClientSize.Width - 2 && point.Y <= ClientSize.Height - 2) {
                mResult = HTRIGHT;
                this.Cursor = Cursors.SizeWE;
                return;
            }
            else if (point.X <= ClientSize.Width && point.Y >= ClientSize.Height - 2) {
                mResult = HTBOTTOM;
                this.Cursor = Cursors.SizeNS;
                return;
            }
            else {
                // In the interior the cursor returns to default and the code is 0, so a click
                // there starts no resize.
                mResult = 0;
                this.Cursor = Cursors.Default;
            }
        }

        private void ShadowForm_Resize(object sender, EventArgs e) {
            // Fires after the Windows resize loop started in OnMouseDown changes this form's size.
            ShadowSizeChanged(this);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 411x325 client size is only a starting value; OnFramSizeChanged sets the real size
        /// whenever the frame is resized.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(411, 325);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ShadowForm";
            this.Text = "ShadowForm";
            this.Resize += new EventHandler(this.ShadowForm_Resize);
            this.ResumeLayout(false);
        }
    }
}
