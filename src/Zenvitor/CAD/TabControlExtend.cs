/*
 * An owner-drawn dark-themed tab control that paints every tab with a close icon and its title. On
 * a left click on the selected tab's close icon it asks the user to confirm. On Yes it raises
 * TabPageClose with the page's ToolTipText, then removes the page. Drawing and hit-testing compute
 * the same close rectangle from gripperLength and btnSize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public class TabControlExtend : TabControl
    {
        private IContainer components;
        /// <summary>
        /// DPI-scaled gap: the close icon starts one gripperLength right of the tab's left edge,
        /// and the title starts 2 * gripperLength plus the icon width from it.
        /// </summary>
        private static readonly int gripperLength = DpiHelper.GetScaledValue(14, ScaleXY.X);
        private static readonly Size btnSize = DpiHelper.GetScaledSize(8, 8);

        /// <summary>
        /// Static, so all instances share it; only the parameterless constructor sets its centered,
        /// left-aligned layout.
        /// </summary>
        private static StringFormat tabStrFormat = new StringFormat();
        public Image ImageCloseNormal
        {
            get
            {
                // Read once per tab on every paint.
                return SvgImageHelper.GetImage(Properties.Resources.closeNormal, new Size(8,8));
            }
        }
        public TabControlExtend()
        {
            InitializeComponent();
            tabStrFormat.LineAlignment = StringAlignment.Center;
            tabStrFormat.Alignment = StringAlignment.Near;
        }


        public TabControlExtend(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            // UserPaint hands all drawing to OnPaint, and double buffering avoids flicker while
            // the whole control is repainted.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        public delegate void TabControlExtendTadCloseCloseHandler(string path);
        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check.
        /// </summary>
        public event TabControlExtendTadCloseCloseHandler TabPageClose = delegate (string c) { };
        private Brush backBrush = new SolidBrush(Color.FromArgb(255, 66, 66, 66));
        private Pen borderPen = new Pen(Color.FromArgb(255, 51, 51, 51));
        private Brush tabPageBrush = new SolidBrush(Color.FromArgb(255, 51, 51, 51));
        /// <summary>
        /// The base paint runs first; the background fill and border then cover the whole client
        /// area before the tabs are drawn on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            Rectangle rect = this.ClientRectangle;
             
            pe.Graphics.FillRectangle(backBrush, rect);
            pe.Graphics.DrawRectangle(borderPen, this.ClientRectangle);
            DrawTabPages(pe.Graphics);
        }

        private void DrawTabPages(Graphics graphics)
        {
            for (int i = 0; i < this.TabCount; i++)
            {
                var tp = this.TabPages[i];
                var tr = GetTabRect(i);

                if (SelectedIndex == i)
                {
                    // The highlight starts 2 px left of the tab rectangle and uses ItemSize, which
                    // InitializeComponent sets to 200x36.
                    graphics.FillRectangle(tabPageBrush,tr.X - 2, tr.Y, ItemSize.Width, ItemSize.Height);
                }
                // At 100% scale the gap is 14 and the icon 8x8, so a 36-high tab at y=0 gets its
                // icon at (x+14, 14). OnMouseClick repeats this exact formula.
                Rectangle closeRect = new Rectangle(tr.X + gripperLength, tr.Y + (tr.Height / 2 - btnSize.Height / 2), btnSize.Width, btnSize.Height);
                graphics.DrawImage(ImageCloseNormal, closeRect);
                var titleSize = graphics.MeasureString(tp.Text, Fonts.Font12);
                // At 100% scale the title starts at x+36 and is 150 - 28 - 8 = 114 wide. It is
                // centered vertically using the measured text height.
                RectangleF titleRectF = new RectangleF(tr.X + 2 * gripperLength + closeRect.Width, tr.Y + (tr.Height - titleSize.Height) / 2,
                    DpiHelper.GetScaledValue(150, ScaleXY.X) - 2 * gripperLength - closeRect.Width, titleSize.Height);
                graphics.DrawString(tp.Text, tp.Font, Brushes.White, titleRectF, tabStrFormat);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // With no tab left there is no selected tab and no close button to hit.
            if (e.Button == MouseButtons.Left && this.SelectedIndex >= 0)
            {
                var pt = e.Location;
                var tr = this.GetTabRect(this.SelectedIndex);
                // Only the selected tab's close icon is hit-tested.
                Rectangle closeRect = new Rectangle(tr.X + gripperLength, tr.Y + (tr.Height / 2 - btnSize.Height / 2), btnSize.Width, btnSize.Height);
                if (closeRect.Contains(pt))
                {
                    if (MessageForm.Show(LangEx.Get("SaveHint"),App.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes) 
                    { 
                        // Raised before removal, while SelectedTab is still the page being closed.
                        TabPageClose(this.SelectedTab.ToolTipText);
                        this.TabPages.Remove(this.SelectedTab);
                        // Under Mono the page selected after the removal stays hidden.
                        this.SelectedTab?.Show();
                    }    
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                backBrush.Dispose();
                borderPen.Dispose();
                tabPageBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed size mode with OwnerDrawFixed keeps every tab at 200x36, which the drawing code
        /// relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabControlExtend
            // 
            this.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ItemSize = new System.Drawing.Size(200, 36);
            this.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.ResumeLayout(false);

        }
    }
}
