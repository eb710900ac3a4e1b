/*
 * Draws a borderless window with its own title bar: a background strip, a logo, the application
 * name, and minimize, maximize/restore and close glyphs at the right edge. The mouse overrides set
 * hover and pressed flags for each button through properties, and each setter repaints only that
 * button's rectangle. OnPaint reads the flags to pick the normal, hover or pressed image. A click
 * acts on whichever hover flag is set, and isRestoreOper decides whether the middle slot acts as
 * maximize or restore. Outside design mode, OnLoad creates a ShadowForm, and the two windows keep
 * each other one pixel apart in position and size.
 */
using Zenvitor.CAD;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Zenvitor.WinApi.User32;
using Properties = Zenvitor.CAD.Properties;

namespace Quarotec.CAD
{
    public class FrameForm : Form
    {
        #region Fields
        private static Pen borderPen = new Pen(Color.FromArgb(254, 51, 51, 51));
        private static Brush titleBrush = new SolidBrush(Color.FromArgb(254, 83, 83, 83));
        private static Brush titleStringBrush = new SolidBrush(Color.FromArgb(254, 255, 255, 255));
        private static Color colorNormal = Color.FromArgb(254, 255, 255, 255);
        private static Color colorHover = Color.FromArgb(0, 156, 255);
        private static Color colorDown = Color.FromArgb(0, 135, 220);
        /// <summary>
        /// Hit-test code passed as wParam with WM_NCLBUTTONDOWN, so Windows treats a press as
        /// landing on the caption and starts its own window move.
        /// </summary>
        private const int HTCAPTION = 0x0002;
#pragma warning disable 0414
        /// <summary>
        /// Horizontal margin, scaled for DPI, between the left edge and the logo and between the
        /// right edge and the close button.
        /// </summary>
        private static readonly int gripperLength = DpiHelper.GetScaledValue(14, ScaleXY.X);
        private static readonly Size btnSize = DpiHelper.GetScaledSize(12, 12);
        private static readonly Size titleImageSize = DpiHelper.GetScaledSize(25, 25);
        /// <summary>
        /// Space between neighbouring buttons, used once in BtnMaxRect and twice in BtnMinRect.
        /// </summary>
        private static readonly int btnGap = DpiHelper.GetScaledValue(13, ScaleXY.X);
#pragma warning restore 0414
        /// <summary>
        /// Height of the title strip; the logo and buttons are centred vertically in it, and
        /// UpdateLayout derives the top padding from it.
        /// </summary>
        private int titleHeight = DpiHelper.GetScaledValue(40, ScaleXY.Y);

        /// <summary>
        /// Static, so every FrameForm shares one StringFormat; each constructor sets it to centre
        /// text both ways.
        /// </summary>
        private static StringFormat titleFormat = new StringFormat();
        /// <summary>
        /// Stays null until OnLoad runs outside design mode, which is why OnLocationChanged checks
        /// it.
        /// </summary>
        private ShadowForm shadowForm;
        private IContainer components;
        #endregion

        #region P/Invoke
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        #endregion

        #region Properties
        /// <summary>
        /// 标题栏区域大小
        /// </summary>
        public Rectangle TitleRect
        {
            get { return new Rectangle(0, 0, this.Width, titleHeight); }
        }

        /// <summary>
        /// 标题栏Logo大小
        /// </summary>
        public Rectangle TitleImgRect
        {
            get
            {
                // If the scaled values equal the base ones, y = (40 - 25) / 2 = 7 by integer
                // division, and x = 14.
                return new Rectangle(
                    gripperLength,
                    (titleHeight - titleImageSize.Height) / 2,
                    titleImageSize.Width,
                    titleImageSize.Height);
            }
        }

        /// <summary>
        /// “关闭”按钮大小
        /// </summary>
        public Rectangle BtnCloseRect
        {
            get
            {
                // With Width 284 and unscaled sizes: x = 284 - 14 - 12 = 258 and y = (40 - 12) / 2
                // = 14, so the right edge sits 14 pixels in from the form edge.
                return new Rectangle(
                    this.Width - gripperLength - btnSize.Width,
                    (titleHeight - btnSize.Height) / 2,
                    btnSize.Width, btnSize.Height);
            }
        }

        /// <summary>
        /// “最大化”按钮大小
        /// </summary>
        public Rectangle BtnMaxRect
        {
            get
            {
                // Same example: x = 284 - 14 - 24 - 13 = 233; the right edge at 245 leaves a
                // 13-pixel gap before the close button at 258.
                return new Rectangle(
                    this.Width - gripperLength - 2 * btnSize.Width - btnGap,
                    (titleHeight - btnSize.Height) / 2,
                    btnSize.Width, btnSize.Height);
            }
        }

        /// <summary>
        /// “最小化”按钮大小
        /// </summary>
        public Rectangle BtnMinRect
        {
            get
            {
                // Same example: x = 284 - 14 - 36 - 26 = 208; the right edge at 220 leaves a
                // 13-pixel gap before the maximize slot at 233.
                return new Rectangle(
                    this.Width - gripperLength - 3 * btnSize.Width - 2 * btnGap,
                    (titleHeight - btnSize.Height) / 2,
                    btnSize.Width, btnSize.Height);
            }
        }

        /// <summary>
        /// 还原图标
        /// </summary>
        public Image ImageRestoreNormal
        {
            // The restore glyphs have no rectangle of their own; OnPaint draws them in BtnMaxRect
            // while isRestoreOper is true.
            get { return SvgImageHelper.GetImage(Properties.Resources.restoreFormNormal, DpiHelper.GetScaledSize(12,12)); }
        }

        /// <summary>
        /// 还原图标悬浮
        /// </summary>
        public Image ImageRestoreHover
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.restoreFormHover, DpiHelper.GetScaledSize(12, 12)); }
        }

        /// <summary>
        /// 还原图标按下
        /// </summary>
        public Image ImageRestoreDown
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.restoreFormDown, DpiHelper.GetScaledSize(12, 12)); }
        }


        /// <summary>
        /// “最小化”按钮图片
        /// </summary>
        public Image ImageMinNormal
        {
            // Requested at 12 by 1 because OnPaint draws the minimize glyph into a one-pixel-high
            // strip centred in BtnMinRect, not into the full rectangle.
            get { return SvgImageHelper.GetImage(Properties.Resources.minNormal, DpiHelper.GetScaledSize(12, 1)); }
        }

        /// <summary>
        /// “最小化”按钮图片（悬浮）
        /// </summary>
        public Image ImageMinHover
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.minHover,DpiHelper.GetScaledSize(12, 1)); }
        }

        /// <summary>
        /// “最小化”按钮图片（按下）
        /// </summary>
        public Image ImageMinDown
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.minDown, DpiHelper.GetScaledSize(12, 1)); }
        }

        /// <summary>
        /// “最大化”按钮图片
        /// </summary>
        public Image ImageMaxNormal
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.maxNormal,DpiHelper.GetScaledSize(12, 12)); }
        }

        /// <summary>
        /// “最大化”按钮图片（悬浮）
        /// </summary>
        public Image ImageMaxHover
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.maxHover, DpiHelper.GetScaledSize(12, 12)); }
        }

        /// <summary>
        /// “最大化”按钮图片（按下）
        /// </summary>
        public Image ImageMaxDown
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.maxDown, DpiHelper.GetScaledSize(12, 12)); }
        }

        /// <summary>
        /// “关闭”按钮图片
        /// </summary>
        public Image ImageCloseNormal
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.closeNormal, DpiHelper.GetScaledSize(12, 12)); }
        }

        /// <summary>
        /// “关闭”按钮图片（悬浮）
        /// </summary>
        public Image ImageCloseHover
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.closeHover, DpiHelper.GetScaledSize(12, 12)); }
        }

        /// <summary>
        /// “关闭”按钮图片(按下)
        /// </summary>
        public Image ImageCloseDown
        {
            get { return SvgImageHelper.GetImage(Properties.Resources.closeDown, DpiHelper.GetScaledSize(12, 12)); }
        }
        /// <summary>
        /// Set to true when the maximize button maximizes the form and back to false when restore
        /// is clicked; it selects which flag pair the middle slot updates and which glyph set it
        /// draws.
        /// </summary>
        private bool isRestoreOper;
        /// <summary>
        /// Hover flags; the mouse handlers write them only through the properties below, so every
        /// change also triggers a repaint.
        /// </summary>
        private bool btnMinMouseIsOn;
        private bool btnMaxMouseIsOn;
        private bool btnRestoreMouseIsOn;
        private bool btnCloseMouseIsOn;
        /// <summary>
        /// Pressed flags; they only affect which image is drawn, while OnClick chooses its action
        /// from the hover flags.
        /// </summary>
        private bool btnMinMouseIsDown;
        private bool btnMaxMouseIsDown;
        private bool btnRestoreMouseIsDown;
        private bool btnCloseMouseIsDown;
        /// <summary>
        /// 鼠标是否悬浮于最小化仓库
        /// </summary>
        public bool BtnMinMouseIsOn
        {
            get { return btnMinMouseIsOn; }
            set
            {
                // Comparing before assigning means repeated mouse-move events with no change in
                // state cause no repaint.
                if (btnMinMouseIsOn != value)
                {
                    btnMinMouseIsOn = value;
                    Invalidate(BtnMinRect);
                }
            }
        }

        /// <summary>
        /// 鼠标是否悬浮于最大化仓库
        /// </summary>
        public bool BtnMaxMouseIsOn
        {
            get { return btnMaxMouseIsOn; }
            set
            {
                if (btnMaxMouseIsOn != value)
                {
                    btnMaxMouseIsOn = value;
                    Invalidate(BtnMaxRect);
                }
            }
        }

        /// <summary>
        /// 鼠标是否悬浮于还原按钮
        /// </summary>
        public bool BtnRestoreMouseIsOn
        {
            get { return btnRestoreMouseIsOn; }
            set
            {
                if (btnRestoreMouseIsOn != value)
                {
                    btnRestoreMouseIsOn = value;
                    // Restore shares the maximize slot, so its change repaints BtnMaxRect.
                    Invalidate(BtnMaxRect);
                }
            }
        }

        /// <summary>
        /// 鼠标是否悬浮于关闭仓库
        /// </summary>
        public bool BtnCloseMouseIsOn
        {
            get { return btnCloseMouseIsOn; }
            set
            {
                if (btnCloseMouseIsOn != value)
                {
                    btnCloseMouseIsOn = value;
                    Invalidate(BtnCloseRect);
                }
            }
        }

        /// <summary>
        /// 鼠标是否按下最小化按钮
        /// </summary>
        public bool BtnMinMouseIsDown
        {
            get { return btnMinMouseIsDown; }
            set
            {
                if (btnMinMouseIsDown != value)
                {
                    btnMinMouseIsDown = value;
                    Invalidate(BtnMinRect);
                }
            }
        }

        /// <summary>
        /// 鼠标是否按下最大化按钮
        /// </summary>
        public bool BtnMaxMouseIsDown
        {
            get { return btnMaxMouseIsDown; }
            set
            {
                if (btnMaxMouseIsDown != value)
                {
                    btnMaxMouseIsDown = value;
                    Invalidate(BtnMaxRect);
                }
            }
        }

        /// <summary>
        /// 鼠标是否按下还原按钮
        /// </summary>
        public bool BtnRestoreMouseIsDown
        {
            get { return btnRestoreMouseIsDown; }
            set
            {
                if (btnRestoreMouseIsDown != value)
                {
                    btnRestoreMouseIsDown = value;
                    Invalidate(BtnMaxRect);
                }
            }
        }
        /// <summary>
        /// 鼠标是按下关闭按钮
        /// </summary>
        public bool BtnCloseMouseIsDown
        {
            get { return btnCloseMouseIsDown; }
            set
            {
                if (btnCloseMouseIsDown != value)
                {
                    btnCloseMouseIsDown = value;
                    Invalidate(BtnCloseRect);
                }
            }
        }
        #endregion Properties

        #region Event Overrides

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The three rectangles do not overlap, so at most one branch can match a given point.
            if (BtnMinRect.Contains(e.Location))
            {
                BtnMinMouseIsDown = true;
            }
            else if (BtnMaxRect.Contains(e.Location))
            {
                if (isRestoreOper)
                {
                    BtnRestoreMouseIsDown = true;
                }
                else
                {
                    BtnMaxMouseIsDown = true;
                }
            }
            else if (BtnCloseRect.Contains(e.Location))
            {
                BtnCloseMouseIsDown = true;
            }
            else
            {
                // A press anywhere outside the three buttons, including the client area below the
                // title strip, clears the pressed flags. ReleaseCapture then drops the mouse
                // capture that WinForms took on the press, so the caption-style WM_NCLBUTTONDOWN
                // lets Windows drag the window.
                BtnMaxMouseIsDown = BtnRestoreMouseIsDown = BtnMinMouseIsDown = BtnCloseMouseIsDown = false;
                ReleaseCapture();
                SendMessage(this.Handle, WindowMessage.WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Entering a button clears the other buttons' hover flags, also when no move event
            // fell between the two buttons.
            if (BtnMinRect.Contains(e.Location))
            {
                BtnCloseMouseIsOn = BtnRestoreMouseIsOn = BtnMaxMouseIsOn = false;
                BtnMinMouseIsOn = true;
            }
            else if (BtnMaxRect.Contains(e.Location))
            {
                // In the middle slot, only the flag for the current mode is set; the other flag of
                // the max/restore pair is left unchanged.
                BtnCloseMouseIsOn = BtnMinMouseIsOn = false;
                if (isRestoreOper)
                {
                    BtnRestoreMouseIsOn = true;
                }   
                else
                {
                    BtnMaxMouseIsOn = true;
                }
            }
            else if (BtnCloseRect.Contains(e.Location))
            {
                BtnRestoreMouseIsOn = BtnMaxMouseIsOn = BtnMinMouseIsOn = false;
                BtnCloseMouseIsOn = true;
            }
            else
            {
                // The pointer is over no button, so every hover flag is cleared and any lit button
                // returns to its normal image.
                BtnCloseMouseIsOn = BtnRestoreMouseIsOn = BtnMaxMouseIsOn = BtnMinMouseIsOn = false;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Every pressed flag is cleared on release, wherever the pointer is; the hover flags
            // stay as they are for OnClick, which runs after this.
            BtnMinMouseIsDown = BtnMaxMouseIsDown = BtnRestoreMouseIsDown = BtnCloseMouseIsDown = false;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The branches are tested in the order minimize, maximize, close, restore, and the
            // first hover flag found to be set chooses the action.
            if (BtnMinMouseIsOn)
            {
                WindowState = FormWindowState.Minimized;
            }
            else if (BtnMaxMouseIsOn)
            {
                WindowState = FormWindowState.Maximized;
                // From now on the middle slot takes the restore path in OnMouseDown, OnMouseMove
                // and OnPaint.
                isRestoreOper = true;
            }
            else if (BtnCloseMouseIsOn)
            {
                // Both texts come from LangEx by key; choosing Cancel leaves the form open.
                if (MessageBox.Show(LangEx.Get("CloseHint"), LangEx.Get("Hint"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    this.Close();
                }
            }
            else if(BtnRestoreMouseIsOn)
            {
                WindowState = FormWindowState.Normal;
                isRestoreOper = false;
            }
            else
            {
                // 处理全屏由还原的问题
                WindowState = FormWindowState.Normal;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the title strip is drawn here; the rest of the client area is left to the base
            // painting and to child controls.
            base.OnPaint(e);
            //边框
            e.Graphics.DrawRectangle(borderPen, TitleRect);
            //标题栏
            e.Graphics.FillRectangle(titleBrush, TitleRect);
            e.Graphics.DrawImage(SvgImageHelper.GetImage(Properties.Resources.logo,titleImageSize), TitleImgRect);
            //标题栏文字
            var str = App.Name;
            // The text rectangle starts 10 scaled pixels right of the logo, is as wide as the
            // measured string and as tall as the strip, so titleFormat centres the name vertically
            // beside the logo.
            var sizeF = e.Graphics.MeasureString(str, Fonts.Font16);
            var strRect = new RectangleF(
                TitleImgRect.Right + DpiHelper.GetScaledValue(10, ScaleXY.X),
                0,
                sizeF.Width,
                titleHeight);
            e.Graphics.DrawString(str,Fonts.Font16, titleStringBrush, strRect, titleFormat);

            // 最小化按钮
            var btnMin = BtnMinMouseIsDown ? ImageMinDown : 
                BtnMinMouseIsOn ? ImageMinHover : ImageMinNormal;
            if (btnMin != null)
            {
                // The glyph's top is centred in the button: with a height of 12 and a line of 1,
                // the top is BtnMinRect.Top + (12 - 1) / 2 = Top + 5.
                var rect = new Rectangle(
                    BtnMinRect.X,
                    BtnMinRect.Top + (BtnMinRect.Height - DpiHelper.GetScaledValue(1, ScaleXY.Y)) / 2,
                    BtnMinRect.Width,
                    DpiHelper.GetScaledValue(1, ScaleXY.Y));
                e.Graphics.DrawImage(btnMin, rect);
            }

            //最大化/恢复
            if (isRestoreOper)
            {
                //还原按钮
                var btnRes = BtnRestoreMouseIsDown ? ImageRestoreDown :
                    BtnRestoreMouseIsOn ? ImageRestoreHover : ImageRestoreNormal;
                if (btnRes != null)
                {
                    e.Graphics.DrawImage(btnRes, BtnMaxRect);
                }
            }
            else
            {
                //最大化按钮
                var btnMax = BtnMaxMouseIsDown ? ImageMaxDown : BtnMaxMouseIsOn ? ImageMaxHover : ImageMaxNormal;
                if (btnMax != null)
                {
                    e.Graphics.DrawImage(btnMax, BtnMaxRect);
                }                
            }
           
            // 关闭按钮
            var btnClose = BtnCloseMouseIsDown ? ImageCloseDown : 
                BtnCloseMouseIsOn ? ImageCloseHover : ImageCloseNormal;
            if (btnClose != null)
            {
                e.Graphics.DrawImage(btnClose, BtnCloseRect);
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (shadowForm != null)
            {
                // Keeps the shadow one pixel up and to the left of this form; this mirrors the +1
                // offset in OnShadowFormChanged.
                shadowForm.Location = new Point(Location.X - 1, Location.Y - 1);
            }
        }

        #endregion

        #region Constructors
        public FrameForm()
        {
            InitializeComponent();
            // 设置自绘窗体样式
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            titleFormat.Alignment = StringAlignment.Center;
            titleFormat.LineAlignment = StringAlignment.Center;

            // Sets the window icon from an embedded resource.
            this.Icon = Properties.Resources.zenvitorCAD;
        }
        #endregion

        #region Event Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The shadow window and transparency are set up only at run time, not in the designer.
            if (!DesignMode)
            {
                shadowForm = new ShadowForm(this);
                // With TransparencyKey set to BackColor, pixels painted in exactly that colour
                // become see-through; clearing the background image makes those areas show the
                // plain back colour.
                this.BackgroundImage = null;
                //导入CAD后，需把主窗体的背景变透明，才能显示出bmp渲染的内容
                this.TransparencyKey = this.BackColor;
                shadowForm.Show();
                // SizeChanged is subscribed after Show, so this form follows size changes of the
                // shadow that happen after it is shown.
                shadowForm.SizeChanged += OnShadowFormChanged;
            }
            // Runs once now and again on every resize; TitleRect.Height depends only on
            // titleHeight, so the result is the same each time.
            UpdateLayout();
            this.SizeChanged += (c, f) =>
            {
                UpdateLayout();
            };
        }

        private void OnShadowFormChanged(object sender, EventArgs e)
        {
            // Example: a shadow at (100, 100) sized 300x200 puts this form at (101, 101) sized
            // 298x198. The Location change then sets the shadow back to (100, 100), which is where
            // it already is.
            this.Location = new Point(
                shadowForm.Location.X + 1,
                shadowForm.Location.Y + 1);

            this.Size = new Size(shadowForm.Size.Width - 2, shadowForm.Height - 2);
       
            // Refresh repaints at once, because the button rectangles depend on Width and move
            // with every resize.
            Refresh();
        }

        void UpdateLayout()
        {
            // The top padding is one pixel more than the strip, for example 41 for a height of 40,
            // so docked child controls start below the title bar.
            this.Padding = new Padding(0, TitleRect.Height + 1, 0, 0);
        }
        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose; the base
            // class then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrameForm";
            this.Text = "FrameForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
