/*
 * Collects a piece of text in a small dialog. Confirm reads the rich text box and raises
 * RichTextChanged with the text only when it is non-empty, then closes. Cancel closes without
 * raising anything. Layout is computed once in OnLoad and again on every size change. OnPaint
 * draws a thin outline around the borderless text box.
 */
using Zenvitor.CAD;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quarotec.CAD.Forms
{
    public class TextForm : HintForm
    {
        public delegate void TextFormChangedEventHandler(string strText);
        public event TextFormChangedEventHandler RichTextChanged;
        public string strText = "";

        /// <summary>
        /// A single static pen is shared by every instance and used only for the text box outline.
        /// </summary>
        static readonly Pen borderPen = new Pen(Color.FromArgb(255, 75, 75, 75));

        public TextForm()
        {
            InitializeComponent();
            OnLanguageChanged();

            LanguageHelper.LanguageChanged += OnLanguageChanged;
        }

        private void OnLanguageChanged()
        {
            TitleText = LangEx.Get("PleaseEnterTextContent");
            btnConfirm.Text = LangEx.Get("Confirm");
            btnCancle.Text = LangEx.Get("Cancle");
        }

        /// <summary>
        /// The resize handler is attached only after the first layout has run, so UpdateLayout
        /// never sees controls before loading.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateLayout();
            SizeChanged += (c, f) =>
            {
                UpdateLayout();
            };
        }

        /// <summary>
        /// The text box is centred horizontally with its bottom edge against the top of the button
        /// panel. Each button is centred in one half of the panel. With the 480×76 panel and 90×28
        /// buttons, half-width is 240, Cancle goes to x=(240−90)/2=75, Confirm to x=240+75=315, and
        /// both to y=38−14=24.
        /// </summary>
        private void UpdateLayout()
        {
            richTextBox.Location = new Point(
                (Width - richTextBox.Width) / 2, Height - pnlBtns.Height - richTextBox.Height);

            int offsetY = pnlBtns.Height;
            int offsetX = pnlBtns.Width;

            int offsetY2 = offsetY / 2;
            int offsetX2 = offsetX / 2;

            btnCancle.Location = new Point((offsetX2 - btnCancle.Width) / 2, offsetY2 - btnCancle.Height / 2);
            btnConfirm.Location = new Point(offsetX2 + (offsetX2 - btnConfirm.Width) / 2, offsetY2 - btnConfirm.Height / 2);
            this.Refresh();
        }

        /// <summary>
        /// The rectangle starts one pixel above and left of the box and is one pixel larger.
        /// Because DrawRectangle covers width+1 pixels, the outline lands just outside the box on
        /// all four sides.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(
                richTextBox.Bounds.X - 1,
                richTextBox.Bounds.Y - 1,
                richTextBox.Bounds.Width + 1,
                richTextBox.Bounds.Height + 1);
            e.Graphics.DrawRectangle(borderPen, rect);
        }

        /// <summary>
        /// Empty text closes the dialog without raising RichTextChanged.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            strText = richTextBox.Text;
            if (!string.IsNullOrEmpty(strText))
            {
                RichTextChanged(strText);
            }
            Close();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Detaching from the static LanguageHelper event stops the disposed form from being
            // kept referenced and relabelled.
            LanguageHelper.LanguageChanged -= OnLanguageChanged;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlBtns = new Panel();
            btnConfirm = new Button();
            btnCancle = new Button();
            richTextBox = new RichTextBox();
            pnlBtns.SuspendLayout();
            SuspendLayout();

            pnlBtns.BackColor = Color.Transparent;
            pnlBtns.Controls.Add(btnConfirm);
            pnlBtns.Controls.Add(btnCancle);
            pnlBtns.Dock = DockStyle.Bottom;
            pnlBtns.Location = new Point(0, 194);
            pnlBtns.Name = "pnlBtns";
            pnlBtns.Size = new Size(480, 76);
            pnlBtns.TabIndex = 0;

            btnConfirm.BackColor = Color.FromArgb(50, 50, 50);
            btnConfirm.FlatAppearance.BorderColor = Color.FromArgb(224, 224, 224);
            btnConfirm.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 166, 255);
            btnConfirm.FlatStyle = FlatStyle.Flat;
            btnConfirm.ForeColor = Color.FromArgb(224, 224, 224);
            btnConfirm.Location = new Point(277, 31);
            btnConfirm.Name = "btnConfirm";
            btnConfirm.Size = new Size(90, 28);
            btnConfirm.TabIndex = 1;
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += btnConfirm_Click;

            btnCancle.BackColor = Color.FromArgb(50, 50, 50);
            btnCancle.FlatAppearance.BorderColor = Color.FromArgb(224, 224, 224);
            btnCancle.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 166, 255);
            btnCancle.FlatStyle = FlatStyle.Flat;
            btnCancle.ForeColor = Color.FromArgb(224, 224, 224);
            btnCancle.Location = new Point(146, 31);
            btnCancle.Name = "btnCancle";
            btnCancle.Size = new Size(90, 28);
            btnCancle.TabIndex = 0;
            btnCancle.UseVisualStyleBackColor = false;
            btnCancle.Click += btnCancle_Click;

            richTextBox.BackColor = Color.FromArgb(50, 50, 50);
            richTextBox.BorderStyle = BorderStyle.None;
            richTextBox.ForeColor = Color.FromArgb(224, 224, 224);
            richTextBox.Location = new Point(17, 60);
            richTextBox.Name = "richTextBox";
            richTextBox.Size = new Size(440, 128);
            richTextBox.TabIndex = 1;
            richTextBox.Text = "";

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(50, 50, 50);
            ClientSize = new Size(480, 270);
            Controls.Add(richTextBox);
            Controls.Add(pnlBtns);
            Name = "TextForm";
            Padding = new Padding(0, 36, 0, 0);
            Text = "TextForm";
            pnlBtns.ResumeLayout(false);
            ResumeLayout(false);
        }

        private IContainer components;
        private Panel pnlBtns;
        private RichTextBox richTextBox;
        private Button btnConfirm;
        private Button btnCancle;
    }
}
