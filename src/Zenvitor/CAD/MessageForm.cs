/*
 * Shows a modal, borderless message box and returns the DialogResult the user picks. The box has
 * an icon, a wrapped message, one or two flat buttons, and a close button in a title bar the form
 * draws itself. Every static Show overload funnels into the five-argument one. That overload
 * builds a private instance, stores the text, caption, icon image and button set, runs ShowDialog,
 * then disposes the form. Layout runs twice: BtnsShow lays out with the designer text, then OnLoad
 * sets the real fonts and text through LoadStyle and lays out again. The second pass lets the
 * label's wrapped size decide the window height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public partial class MessageForm : Form
    {
        #region Field
        private static readonly Color colorBorder = Color.FromArgb(153, 153, 153);
        /// <summary>
        /// Fills the title bar, in the same gray the designer gives the flat buttons' background.
        /// </summary>
        private static readonly Brush backBrush = new SolidBrush(Color.FromArgb(83, 83, 83));

        private Size imageSize = DpiHelper.GetScaledSize(29, 29);
        /// <summary>
        /// Default icon; ImageHintShow keeps it for any icon value it does not match, such as
        /// MessageBoxIcon.Warning or Exclamation.
        /// </summary>
        private Image image = ResMgr.Table.MsgBox_Info;
        /// <summary>
        /// The five-argument Show always overwrites caption with its argument, including the null
        /// passed by the overloads that take no caption.
        /// </summary>
        private string text, caption = App.Name;
        /// <summary>
        /// Drag state: the client-space point where the title bar was pressed, and whether a drag
        /// is in progress.
        /// </summary>
        private Point mousePoint;
        private bool mouseIsDown;

        /// <summary>
        /// Floor for the window height in UpdateLayout; 198 pixels scaled, the same as the
        /// designer's client height.
        /// </summary>
        private static readonly int minHeight = DpiHelper.GetScaledValue(198, ScaleXY.Y);
        /// <summary>
        /// Static, so every instance shares it; the constructor sets its alignments again each time
        /// a form is built.
        /// </summary>
        private static StringFormat titleFormat = new StringFormat();
        /// <summary>
        /// Button set chosen by the caller; read by the caption properties and the click handlers,
        /// and by UpdateLayout through fbtn2's visibility.
        /// </summary>
        private MessageBoxButtons mbtns;
        #endregion

        #region Property
        /// <summary>
        /// Strip 30 scaled pixels high across the client width; it is painted as the title bar and
        /// is the only area where a press starts a drag.
        /// </summary>
        private Rectangle TitleBarRect
        {
            get { return new Rectangle(0, 0, this.ClientRectangle.Width, DpiHelper.GetScaledValue(30, ScaleXY.Y)); }
        }
        /// <summary>
        /// Caption of the left button: Yes for YesNo, Retry for RetryCancel, OK for any other set,
        /// matching the results fBtn1_Click returns.
        /// </summary>
        private string Fbtn1Text
        {
            get
            {
                switch(mbtns)
                {
                    case MessageBoxButtons.YesNo: return LangEx.Get("Yes");
                    case MessageBoxButtons.RetryCancel: return LangEx.Get("Retry");
                    default: return LangEx.Get("OK");
                }
            }
        }
        /// <summary>
        /// Caption of the right button: No for YesNo, Cancel otherwise; the button is hidden for
        /// MessageBoxButtons.OK.
        /// </summary>
        private string Fbtn2Text
        {
            get
            {
                switch(mbtns)
                {
                    case MessageBoxButtons.YesNo: return LangEx.Get("No");
                    default: return LangEx.Get("Cancel");
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The shorter overloads only fill in defaults: no owner, a null caption,
        /// MessageBoxButtons.OK and MessageBoxIcon.None, which shows the finish image.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return Show((IWin32Window)null, text);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, null);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text
            , string caption
            , MessageBoxButtons buttons
            , MessageBoxIcon icon
            )
        {
            return Show(null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner
            , string text
            , string caption
            , MessageBoxButtons buttons
            , MessageBoxIcon icon)
        {
            MessageForm form = new MessageForm();
            form.ImageHintShow(icon);
            form.caption = caption;
            form.text = text;
            // With no owner there is no parent to center on, so the dialog centers on the screen.
            form.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            // BtnsShow lays out once here; OnLoad lays out again after the text and fonts are set.
            form.BtnsShow(buttons);

            DialogResult result;
            // Blocks until a button sets DialogResult or the close button closes the form; the
            // form is disposed before the result is returned.
            result = form.ShowDialog(owner);
            form.Dispose();
            return result;
        }
        #endregion

        /// <summary>
        /// Private, so forms are built only through Show. The label's maximum size is 200 scaled
        /// pixels wide with no height limit, so long text wraps and grows downward.
        /// </summary>
        private MessageForm()
        {
            InitializeComponent();
            this.Icon = ResMgr.Table.AppIcon;
            titleFormat.Alignment = StringAlignment.Near; //水平左对齐
            titleFormat.LineAlignment = StringAlignment.Center; //垂直居中

            this.labText.MaximumSize = DpiHelper.GetScaledSize(200, 0);

        }

        #region Override
        /// <summary>
        /// LoadStyle must run before UpdateLayout, because the layout reads the label's size, which
        /// depends on the text and font LoadStyle sets.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadStyle();
            UpdateLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, colorBorder, ButtonBorderStyle.Solid); //画外框
            
            Rectangle rect = this.TitleBarRect;
            e.Graphics.FillRectangle(backBrush, this.TitleBarRect); //标题栏背景

            //标题文字
            rect.X += DpiHelper.GetScaledValue(4, ScaleXY.X); //整体向右移动四个像素
            e.Graphics.DrawString(this.caption, Fonts.Font12Bold, Brushes.White, rect, titleFormat);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Starts a drag only when the press is inside the title bar; the offset is kept in
            // client coordinates.
            if(this.TitleBarRect.Contains(e.Location))
            {
                mousePoint.X = e.X;
                mousePoint.Y = e.Y;
                mouseIsDown = true;
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if(mouseIsDown)
            {
                // Keeps the pressed point under the cursor: pressed at (50, 10) with the cursor at
                // screen (400, 300) gives Left 350 and Top 290.
                this.Left = MousePosition.X - mousePoint.X;
                this.Top = MousePosition.Y - mousePoint.Y;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any release ends the drag, wherever it happens.
            mouseIsDown = false;
        }
        #endregion

        void BtnsShow(MessageBoxButtons mBtns) //附加按钮显示 mBtns：附加的按钮
        {
            this.mbtns = mBtns;
            fbtn2.Visible = mbtns != MessageBoxButtons.OK; //只有确定按钮时，第二个按钮不显示
            UpdateLayout();
        }

        /// <summary>
        /// MessageBoxIcon.Error and Stop share Hand's value and Information shares Asterisk's, so
        /// they get the error and info images. Warning and Exclamation match no case and keep the
        /// default info image.
        /// </summary>
        void ImageHintShow(MessageBoxIcon icons) //图标显示
        {
            switch(icons)
            {
                case MessageBoxIcon.None: //打勾图标
                    this.image = ResMgr.Table.MsgBox_Finish;
                    break;
                    case MessageBoxIcon.Hand: //异常为红色叉号
                    this.image = ResMgr.Table.MsgBox_Error;
                    break;
                    case MessageBoxIcon.Question: //问号图标
                    this.image = ResMgr.Table.MsgBox_Question;
                    break;
                    case MessageBoxIcon.Asterisk: //信息图标
                    this.image = ResMgr.Table.MsgBox_Info;
                    break;
            }
        }
        void UpdateLayout() //窗体布局
        {
            int btn_hor_spacing = DpiHelper.GetScaledValue(12, ScaleXY.X); //按钮水平间距
            int ch_hor_spacing = DpiHelper.GetScaledValue(12, ScaleXY.X); //图标和文字水平间距
            int between_spaing = DpiHelper.GetScaledValue(40, ScaleXY.Y); //最后一行切信息文字的间距

            SuspendLayout();

            //关闭按钮位于标题栏右侧
            this.imgBtn.Location = new Point(this.Width - imgBtn.Width, 0);

            // With width 320, a 29-pixel icon, a 12-pixel gap and an 81-pixel label, the pair is
            // 122 wide, so the icon starts at 99 and the label at 140.
            this.pictCaption.Left = (Width - (pictCaption.Width + ch_hor_spacing + labText.Width)) / 2; //图标和文字整体水平居中
            labText.Left = pictCaption.Right + ch_hor_spacing; 
            // A label shorter than the icon is centered on it; a taller, wrapped label starts
            // level with the icon's top and grows downward.
            labText.Top = labText.Height < pictCaption.Height ? pictCaption.Top + (pictCaption.Height - labText.Height) / 2 : pictCaption.Top; //计算文字标签次高

            if(!fbtn2.Visible)
            {
                fbtn1.Left = (Width - fbtn1.Width) / 2; //单个按钮水平居中
            }
            else
            {
                // Two buttons sit symmetric about the center with a gap of twice the spacing:
                // width 320, 85-pixel buttons and spacing 12 give left edges 63 and 172.
                fbtn1.Left = Width / 2 - btn_hor_spacing - fbtn1.Width;
                fbtn2.Left = Width / 2 + btn_hor_spacing;
            }
            int h = Math.Max(pictCaption.Bottom, labText.Bottom) + between_spaing; //标签下方预留的距离
            int top_spaing = DpiHelper.GetScaledValue(16, ScaleXY.Y); //窗体最下面的边距
            // The window is never shorter than minHeight; a label that wraps to several lines
            // pushes the buttons and the bottom edge down.
            Height = Math.Max(minHeight, h + fbtn1.Height + top_spaing); //内容高度、按钮高度、下边距三者叠加
            fbtn1.Top = fbtn2.Top = Height - top_spaing - fbtn1.Height; //按钮距离窗体下边框 top_spaing

            ResumeLayout();
        }
        /// <summary>
        /// Called from OnLoad, after Show has stored text, image and mbtns, so the label, captions
        /// and icon reflect them.
        /// </summary>
        void LoadStyle() //加载字体、按钮文字和图片
        {
            labText.Font = Fonts.Font12;
            labText.Text = text;

            fbtn1.TitleText = this.Fbtn1Text;
            fbtn2.TitleText = this.Fbtn2Text;
            fbtn1.Font = fbtn2.Font = Fonts.Font12;
            pictCaption.Image = image;
            this.imgBtn.ImageSize = DpiHelper.GetScaledSize(44, 30);
            this.imgBtn.SetImages(ResMgr.Table.CloseForm, ResMgr.Table.CloseFormHover, ResMgr.Table.CloseFormDown);
        }
        void fBtn1_Click(object sender, EventArgs e) //确定按钮，点击响应
        {
            // Assigning DialogResult on a modal form closes it and ends ShowDialog with this
            // value.
            switch(this.mbtns)
            {
                case MessageBoxButtons.YesNo: 
                this.DialogResult = DialogResult.Yes;
                    break;
                case MessageBoxButtons.RetryCancel: 
                this.DialogResult = DialogResult.Retry;
                    break;
                default:
                this.DialogResult = DialogResult.OK;
                    break;
            }
        }
        void fBtn2_Click(object sender, EventArgs e)
        {
            switch(this.mbtns)
            {
                case MessageBoxButtons.YesNo: 
                this.DialogResult = DialogResult.No;
                    break;
                default:
                this.DialogResult = DialogResult.Cancel;
                    break;
            }
        }
        void imgBtn_Click(object sender, EventArgs e) //关闭按钮，点击响应
        {
            this.DialogResult = DialogResult.None;
            this.Close();
        }
    }
}
