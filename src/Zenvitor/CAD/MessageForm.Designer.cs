namespace Zenvitor.CAD
{
    partial class MessageForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labText = new System.Windows.Forms.Label();
            this.pictCaption = new System.Windows.Forms.PictureBox();
            this.imgBtn = new ImageButton();
            this.fbtn2 = new FlatButton();
            this.fbtn1 = new FlatButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictCaption)).BeginInit();
            this.SuspendLayout();
            // 
            // labText
            // 
            this.labText.AutoSize = true;
            this.labText.Location = new System.Drawing.Point(81, 92);
            this.labText.MaximumSize = new System.Drawing.Size(200, 0);
            this.labText.Name = "labText";
            this.labText.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labText.Size = new System.Drawing.Size(81, 12);
            this.labText.TabIndex = 0;
            this.labText.Text = "labelCaption";
            // 
            // pictCaption
            // 
            this.pictCaption.Location = new System.Drawing.Point(28, 80);
            this.pictCaption.Name = "pictCaption";
            this.pictCaption.Size = new System.Drawing.Size(29, 29);
            this.pictCaption.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictCaption.TabIndex = 1;
            this.pictCaption.TabStop = false;
            // 
            // imgBtn
            // 
            this.imgBtn.BackColor = System.Drawing.Color.Transparent;
            this.imgBtn.ImageDown = null;
            this.imgBtn.ImageHover = null;
            this.imgBtn.ImageNormal = null;
            this.imgBtn.Location = new System.Drawing.Point(251, 1);
            this.imgBtn.Name = "imgBtn";
            this.imgBtn.Size = new System.Drawing.Size(44, 30);
            this.imgBtn.TabIndex = 5;
            this.imgBtn.Click += new System.EventHandler(this.imgBtn_Click);
            // 
            // fbtn2
            // 
            this.fbtn2.AutoSize = true;
            this.fbtn2.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.DownBackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.DownBorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.DownForeColor = System.Drawing.Color.FromArgb(0, 135, 220);
            this.fbtn2.HoverBackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.HoverBorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.HoverForeColor = System.Drawing.Color.FromArgb(0, 166, 255);
            this.fbtn2.Location = new System.Drawing.Point(139, 130);
            this.fbtn2.Name = "fbtn2";
            this.fbtn2.NormalBackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.NormalBorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn2.NormalForeColor = System.Drawing.Color.White;
            this.fbtn2.Size = new System.Drawing.Size(85, 25);
            this.fbtn2.TabIndex = 3;
            this.fbtn2.TitleText = null;
            this.fbtn2.Click += new System.EventHandler(this.fBtn2_Click);
            // 
            // fbtn1
            // 
            this.fbtn1.AutoSize = true;
            this.fbtn1.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.DownBackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.DownBorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.DownForeColor = System.Drawing.Color.FromArgb(0, 135, 220);
            this.fbtn1.HoverBackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.HoverBorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.HoverForeColor = System.Drawing.Color.FromArgb(0, 166, 255);
            this.fbtn1.Location = new System.Drawing.Point(12, 130);
            this.fbtn1.Name = "fbtn1";
            this.fbtn1.NormalBackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.NormalBorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.fbtn1.NormalForeColor = System.Drawing.Color.White;
            this.fbtn1.Size = new System.Drawing.Size(85, 25);
            this.fbtn1.TabIndex = 2;
            this.fbtn1.TitleText = null;
            this.fbtn1.Click += new System.EventHandler(this.fBtn1_Click);
            // 
            // MessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 198);
            this.ControlBox = false;
            this.Controls.Add(this.imgBtn);
            this.Controls.Add(this.fbtn2);
            this.Controls.Add(this.fbtn1);
            this.Controls.Add(this.pictCaption);
            this.Controls.Add(this.labText);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MessageForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictCaption)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labText;
        private System.Windows.Forms.PictureBox pictCaption;
        private FlatButton fbtn1;
        private FlatButton fbtn2;
        private ImageButton imgBtn;
    }
}
