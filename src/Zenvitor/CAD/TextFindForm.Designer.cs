namespace Zenvitor.CAD
{
    partial class TextFindForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            LanguageHelper.LanguageChanged -= OnLanguageChanged;
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.findTxtBox = new FindTextBox();
            this.SuspendLayout();
            // 
            // btnFindNext
            // 
            this.btnFindNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 166, 255);
            this.btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFindNext.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnFindNext.Location = new System.Drawing.Point(28, 162);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(82, 23);
            this.btnFindNext.TabIndex = 1;
            this.btnFindNext.UseVisualStyleBackColor = true;
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 166, 255);
            this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFinish.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnFinish.Location = new System.Drawing.Point(356, 162);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(82, 23);
            this.btnFinish.TabIndex = 2;
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // findTxtBox
            // 
            this.findTxtBox.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.findTxtBox.Content = null;
            this.findTxtBox.Location = new System.Drawing.Point(28, 56);
            this.findTxtBox.Name = "findTxtBox";
            this.findTxtBox.Size = new System.Drawing.Size(440, 32);
            this.findTxtBox.TabIndex = 5;
            // 
            // TextFindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.ClientSize = new System.Drawing.Size(480, 206);
            this.Controls.Add(this.findTxtBox);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnFindNext);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextFindForm";
            this.Padding = new System.Windows.Forms.Padding(0, 36, 0, 0);
            this.Text = "TextFindForm";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnFindNext;
        private System.Windows.Forms.Button btnFinish;
        private FindTextBox findTxtBox;
    }
}
