/*
 * Provides a borderless, custom-painted floating window with a dark background, a title strip and
 * a close glyph in its top corner. The mouse handlers track whether the pointer is over or pressed
 * on the close glyph and repaint only that area. A press anywhere else is handed to Windows as a
 * caption press, so the window can be dragged. Clicking the glyph raises MeasureFormClose and
 * hides the form instead of closing it. Top padding keeps child controls below the title strip.
 */
using Zenvitor.CAD.Properties;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Zenvitor.WinApi.User32;

namespace Zenvitor.CAD;

/// <summary>
/// 标尺窗体
/// </summary>
public class MeasureForm : Form
{
    /// <summary>
    /// Win32 calls used together in OnMouseDown to start a window drag.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int SendMessage(nint hWnd, int Msg, int wParam, int lParam);
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();
    private const int HTCAPTION = 2;
    /// <summary>
    /// Computed once for the type. It serves as both the close glyph's right margin and the title
    /// text's side padding.
    /// </summary>
    private static readonly int gap = DpiHelper.GetScaledValue(14, ScaleXY.X);
    private System.ComponentModel.IContainer components = null;

    public Rectangle TitleRect => new(0, 0, titleSize.Width, titleSize.Height);
    /// <summary>
    /// Right-aligned with a margin of gap and centered in the title height. With unscaled sizes and
    /// a width of 122, the glyph sits at (122 - 14 - 12, (41 - 12) / 2) = (96, 14) and is 12 by 12.
    /// </summary>
    public Rectangle BtnCloseRect => new(Width - gap - btnCloseSize.Width, (titleSize.Height - btnCloseSize.Height) / 2, btnCloseSize.Width, btnCloseSize.Height);
    /// <summary>
    /// Each read calls SvgImageHelper.GetImage with a DPI-scaled 12 by 12 size.
    /// </summary>
    public Image ImageCloseNormal => SvgImageHelper.GetImage(Resources.closeNormal2, DpiHelper.GetScaledSize(12, 12));
    public Image ImageCloseHover => SvgImageHelper.GetImage(Resources.closeHover, DpiHelper.GetScaledSize(12, 12));
    public Image ImageCloseDown => SvgImageHelper.GetImage(Resources.closeDown, DpiHelper.GetScaledSize(12, 12));

    private bool btnCloseMouseIsOn = false;
    public bool BtnCloseMouseIsOn
    {
        get { return btnCloseMouseIsOn; }
        set
        {
            // Repaints only the close glyph, and only when the state actually changes, so plain
            // mouse moves do not trigger repeated paints.
            if (btnCloseMouseIsOn != value)
            {
                btnCloseMouseIsOn = value;
                Invalidate(BtnCloseRect);
            }
        }
    }
    private bool btnCloseMouseIsDown = false;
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

    /// <summary>
    /// 标语内容
    /// </summary>
    private string titleText;
    /// <summary>
    /// 标语内容
    /// </summary>
    public string TitleText
    {
        get { return titleText; }
        set
        {
            // A title change repaints the whole form.
            if (titleText != value)
            {
                titleText = value;
                Invalidate();
            }
        }
    }

    private readonly Size titleSize = DpiHelper.GetScaledSize(140, 41);
    private readonly Size btnCloseSize = DpiHelper.GetScaledSize(12, 12);
    private Brush titleBrush = new SolidBrush(Color.FromArgb(255, 83, 83, 83));
    private Brush backBrush = new SolidBrush(Color.FromArgb(255, 31, 31, 31));
    /// <summary>
    /// 关闭代理
    /// </summary>
    public event MeasureFormCloseHandler MeasureFormClose = () => { };
    private static Brush titleStringBrush = new SolidBrush(Color.FromArgb(254, 224, 224, 224));
    private StringFormat titleFormat = new();
    /// <summary>
    /// 构造
    /// </summary>
    public MeasureForm()
    {
        InitializeComponent();
        Icon = ResMgr.Table.AppIcon;
        titleFormat.Alignment = StringAlignment.Center;
        titleFormat.LineAlignment = StringAlignment.Center;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // A press on the close glyph only marks it as pressed; the close itself happens in
        // OnClick.
        if (BtnCloseRect.Contains(e.Location))
        {
            BtnCloseMouseIsDown = true;
            return;
        }
        BtnCloseMouseIsDown = false;
        // Releasing mouse capture and sending WM_NCLBUTTONDOWN with HTCAPTION makes Windows treat
        // the press as one on a title bar, so Windows moves the window while the button is held.
        ReleaseCapture();
        SendMessage(Handle, WindowMessage.WM_NCLBUTTONDOWN, HTCAPTION, 0);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (BtnCloseRect.Contains(e.Location))
        {
            BtnCloseMouseIsOn = true;
            return;
        }
        BtnCloseMouseIsOn = false;
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // Clears the pressed look on any release. OnClick decides from BtnCloseMouseIsOn, not from
        // the pressed state.
        BtnCloseMouseIsDown = false;
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
        // Subscribers are notified first; Hide then keeps the form and its state for reuse.
        if (BtnCloseMouseIsOn)
        {
            MeasureFormClose?.Invoke();
            Hide();
            return;
        }
        // A click anywhere else brings a minimized or maximized window back to normal size.
        WindowState = FormWindowState.Normal;
    }
    /// <summary>
    /// 绘制
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        e.Graphics.FillRectangle(backBrush, ClientRectangle);
        e.Graphics.FillRectangle(titleBrush, TitleRect);
        SizeF textSize = e.Graphics.MeasureString(TitleText, Fonts.Font16);
        // The text box starts at the left edge and is gap wider than the measured text on each
        // side. Because the text is centered in that box, it ends up gap from the left edge.
        RectangleF titleTextRect = new(0, 0, textSize.Width + gap * 2, titleSize.Height);
        e.Graphics.DrawString(TitleText, Fonts.Font16, titleStringBrush, titleTextRect, titleFormat);
        // Pressed takes priority over hover, and hover over normal.
        var image = BtnCloseMouseIsDown ? ImageCloseDown : BtnCloseMouseIsOn ? ImageCloseHover : ImageCloseNormal;
        if (image != null) e.Graphics.DrawImage(image, BtnCloseRect);
    }
    /// <summary>
    /// 加载重新布局
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        UpdateLayout();
        SizeChanged += (c, f) => UpdateLayout();
    }
    /// <summary>
    /// 重新布局
    /// </summary>
    private void UpdateLayout()
    {
        // Top padding equal to the title height keeps docked children from covering the title
        // strip.
        Padding = new Padding(0, TitleRect.Height, 0, 0);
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
        SuspendLayout();
        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(122, 261);
        FormBorderStyle = FormBorderStyle.None;
        Name = "MeasureForm";
        Text = "MeasureForm";
        ResumeLayout(false);
    }
    public delegate void MeasureFormCloseHandler();
}
