/*
 * Shows a hint panel inside a grey border: a dark title bar with the application name, and an icon
 * next to a wrapping text label. The constructor builds the child controls and sets the shared
 * title format. OnLoad then copies HintText into the label, applies the font and icon, and centres
 * the icon and label as one group. HintText must be set before the control loads, because a later
 * change never reaches the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public class HintContrl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictCaption;
        private System.Windows.Forms.Label labText;

        public String HintText
        {
            get;
            set;
        }
        private static readonly Color colorBorder = ColorTranslator.FromHtml("#999999");
        private static readonly Brush backBrush = new SolidBrush(ColorTranslator.FromHtml("#535353"));
        string caption = App.Name;
        Image image = ResMgr.Table.MsgBox_Info;
        static readonly int minHeight = DpiHelper.GetScaledValue(198, ScaleXY.Y);
        /// <summary>
        /// Static, so all instances share this format, and each constructor sets the same alignment
        /// on it again.
        /// </summary>
        static StringFormat titleFormat = new StringFormat();
        public HintContrl()
        {
            InitializeComponent();
            titleFormat.Alignment = StringAlignment.Near;
            titleFormat.LineAlignment = StringAlignment.Center;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadStyle();
            UpdateLayout();

        }

        Rectangle TitleBarRect
        {
            // Spans the full client width and is 30 scaled pixels tall.
            get { return new Rectangle(0, 0, this.ClientRectangle.Width, DpiHelper.GetScaledValue(30, ScaleXY.Y)); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, colorBorder, ButtonBorderStyle.Solid);

            var rectCaption = TitleBarRect;
            e.Graphics.FillRectangle(backBrush, TitleBarRect);

            // Moves the caption 4 scaled pixels right so the text does not touch the left border.
            rectCaption.X += DpiHelper.GetScaledValue(4, ScaleXY.X);
            e.Graphics.DrawString(caption, Fonts.Font12Bold, Brushes.White, rectCaption, titleFormat);

            
        }

        private void LoadStyle()
        {
            labText.Font = Fonts.Font12;
            labText.Text = HintText;
            pictCaption.Image = image;
        }
        private void UpdateLayout()
        {
            var gap = DpiHelper.GetScaledValue(12, ScaleXY.X);
            this.SuspendLayout();
            // Centres icon, gap and label as one block. For example, with width 250, icon 29, gap
            // 12 and label 81, the block is 122 wide, so the icon's left edge is (250-122)/2 = 64.
            pictCaption.Left = (this.Width - (pictCaption.Width + gap + labText.Width)) / 2;
            labText.Left = pictCaption.Right + gap;
            // A label shorter than the icon is centred on it vertically. A taller one, wrapped at
            // its 200-pixel maximum width, lines up with the icon's top.
            if (labText.Height < pictCaption.Height)
                labText.Top = pictCaption.Top + (pictCaption.Height - labText.Height) / 2;
            else labText.Top = pictCaption.Top;
            this.ResumeLayout();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictCaption = new System.Windows.Forms.PictureBox();
            this.labText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictCaption)).BeginInit();
            this.SuspendLayout();
            // 
            // pictCaption
            // 
            this.pictCaption.Location = new System.Drawing.Point(8, 61);
            this.pictCaption.Name = "pictCaption";
            this.pictCaption.Size = new System.Drawing.Size(29, 29);
            this.pictCaption.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictCaption.TabIndex = 3;
            this.pictCaption.TabStop = false;
            // 
            // labText
            // 
            this.labText.AutoSize = true;
            this.labText.Location = new System.Drawing.Point(61, 73);
            this.labText.MaximumSize = new System.Drawing.Size(200, 0);
            this.labText.Name = "labText";
            this.labText.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labText.Size = new System.Drawing.Size(81, 12);
            this.labText.TabIndex = 2;
            this.labText.Text = "labelCaption";
            // 
            // HintContrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictCaption);
            this.Controls.Add(this.labText);
            this.Name = "HintContrl";
            this.Size = new System.Drawing.Size(250, 147);
            ((System.ComponentModel.ISupportInitialize)(this.pictCaption)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
