using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public partial class AnnInstallForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gBoxAnnColor = new System.Windows.Forms.GroupBox();
            this.imgBtnColorChoose = new Zenvitor.CAD.ImageButton();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.labChooseColor = new System.Windows.Forms.Label();
            this.labCurrentColor = new System.Windows.Forms.Label();
            this.gBoxAnnTextHeight = new System.Windows.Forms.GroupBox();
            this.txtTextHeight = new System.Windows.Forms.TextBox();
            this.rBtnManual = new System.Windows.Forms.RadioButton();
            this.rBtnAutomatic = new System.Windows.Forms.RadioButton();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.pnlBtn = new System.Windows.Forms.Panel();
            this.gBoxAnnColor.SuspendLayout();
            this.gBoxAnnTextHeight.SuspendLayout();
            this.pnlBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // gBoxAnnColor
            // 
            this.gBoxAnnColor.BackColor = System.Drawing.Color.Transparent;
            this.gBoxAnnColor.Controls.Add(this.imgBtnColorChoose);
            this.gBoxAnnColor.Controls.Add(this.pnlColor);
            this.gBoxAnnColor.Controls.Add(this.labChooseColor);
            this.gBoxAnnColor.Controls.Add(this.labCurrentColor);
            this.gBoxAnnColor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.gBoxAnnColor.Location = new System.Drawing.Point(10, 66);
            this.gBoxAnnColor.Name = "gBoxAnnColor";
            this.gBoxAnnColor.Size = new System.Drawing.Size(460, 72);
            this.gBoxAnnColor.TabIndex = 0;
            this.gBoxAnnColor.TabStop = false;
            this.gBoxAnnColor.Text = "annColor";
            // 
            // imgBtnColorChoose
            // 
            this.imgBtnColorChoose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgBtnColorChoose.ImageDown = null;
            this.imgBtnColorChoose.ImageHover = null;
            this.imgBtnColorChoose.ImageNormal = null;
            this.imgBtnColorChoose.Location = new System.Drawing.Point(311, 21);
            this.imgBtnColorChoose.Name = "imgBtnColorChoose";
            this.imgBtnColorChoose.Size = new System.Drawing.Size(22, 22);
            this.imgBtnColorChoose.TabIndex = 5;
            this.imgBtnColorChoose.Click += new System.EventHandler(this.imgBtnColorChoose_Click);
            // 
            // pnlColor
            // 
            this.pnlColor.BackColor = System.Drawing.Color.Transparent;
            this.pnlColor.Location = new System.Drawing.Point(121, 30);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(22, 22);
            this.pnlColor.TabIndex = 4;
            // 
            // labChooseColor
            // 
            this.labChooseColor.AutoSize = true;
            this.labChooseColor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.labChooseColor.Location = new System.Drawing.Point(251, 31);
            this.labChooseColor.Name = "labChooseColor";
            this.labChooseColor.Size = new System.Drawing.Size(71, 12);
            this.labChooseColor.TabIndex = 2;
            this.labChooseColor.Text = "chooseColor";
            // 
            // labCurrentColor
            // 
            this.labCurrentColor.AutoSize = true;
            this.labCurrentColor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.labCurrentColor.Location = new System.Drawing.Point(20, 30);
            this.labCurrentColor.Name = "labCurrentColor";
            this.labCurrentColor.Size = new System.Drawing.Size(77, 12);
            this.labCurrentColor.TabIndex = 0;
            this.labCurrentColor.Text = "currentColor";
            // 
            // gBoxAnnTextHeight
            // 
            this.gBoxAnnTextHeight.BackColor = System.Drawing.Color.Transparent;
            this.gBoxAnnTextHeight.Controls.Add(this.txtTextHeight);
            this.gBoxAnnTextHeight.Controls.Add(this.rBtnManual);
            this.gBoxAnnTextHeight.Controls.Add(this.rBtnAutomatic);
            this.gBoxAnnTextHeight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.gBoxAnnTextHeight.Location = new System.Drawing.Point(10, 168);
            this.gBoxAnnTextHeight.Name = "gBoxAnnTextHeight";
            this.gBoxAnnTextHeight.Size = new System.Drawing.Size(460, 72);
            this.gBoxAnnTextHeight.TabIndex = 1;
            this.gBoxAnnTextHeight.TabStop = false;
            this.gBoxAnnTextHeight.Text = "文字高度";
            // 
            // txtTextHeight
            // 
            this.txtTextHeight.Location = new System.Drawing.Point(311, 26);
            this.txtTextHeight.Name = "txtTextHeight";
            this.txtTextHeight.Size = new System.Drawing.Size(100, 21);
            this.txtTextHeight.TabIndex = 2;
            this.txtTextHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTextHeight_KeyPress);
            // 
            // rBtnManual
            // 
            this.rBtnManual.AutoSize = true;
            this.rBtnManual.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.rBtnManual.Location = new System.Drawing.Point(209, 31);
            this.rBtnManual.Name = "rBtnManual";
            this.rBtnManual.Size = new System.Drawing.Size(59, 16);
            this.rBtnManual.TabIndex = 1;
            this.rBtnManual.TabStop = true;
            this.rBtnManual.Text = "Manual";
            this.rBtnManual.UseVisualStyleBackColor = true;
            this.rBtnManual.CheckedChanged += new System.EventHandler(this.rBtnManual_CheckedChanged);
            // 
            // rBtnAutomatic
            // 
            this.rBtnAutomatic.AutoSize = true;
            this.rBtnAutomatic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.rBtnAutomatic.Location = new System.Drawing.Point(20, 30);
            this.rBtnAutomatic.Name = "rBtnAutomatic";
            this.rBtnAutomatic.Size = new System.Drawing.Size(77, 16);
            this.rBtnAutomatic.TabIndex = 0;
            this.rBtnAutomatic.TabStop = true;
            this.rBtnAutomatic.Text = "Automatic";
            this.rBtnAutomatic.UseVisualStyleBackColor = true;
            // 
            // btnCancle
            // 
            this.btnCancle.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnCancle.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(166)))), ((int)(((byte)(255)))));
            this.btnCancle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.btnCancle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnCancle.Location = new System.Drawing.Point(93, 35);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 2;
            this.btnCancle.Text = "canncle";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnConfirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(166)))), ((int)(((byte)(255)))));
            this.btnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnConfirm.Location = new System.Drawing.Point(381, 35);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 3;
            this.btnConfirm.Text = "save";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // pnlBtn
            // 
            this.pnlBtn.BackColor = System.Drawing.Color.Transparent;
            this.pnlBtn.Controls.Add(this.btnConfirm);
            this.pnlBtn.Controls.Add(this.btnCancle);
            this.pnlBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBtn.Location = new System.Drawing.Point(0, 251);
            this.pnlBtn.Name = "pnlBtn";
            this.pnlBtn.Size = new System.Drawing.Size(480, 79);
            this.pnlBtn.TabIndex = 2;
            // 
            // AnnInstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.pnlBtn);
            this.Controls.Add(this.gBoxAnnTextHeight);
            this.Controls.Add(this.gBoxAnnColor);
            this.Name = "AnnInstallForm";
            this.Padding = new System.Windows.Forms.Padding(0, 36, 0, 0);
            this.Text = "AnnInstallForm";
            this.gBoxAnnColor.ResumeLayout(false);
            this.gBoxAnnColor.PerformLayout();
            this.gBoxAnnTextHeight.ResumeLayout(false);
            this.gBoxAnnTextHeight.PerformLayout();
            this.pnlBtn.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox gBoxAnnColor;
        private GroupBox gBoxAnnTextHeight;
        private Label labCurrentColor;
        private Button btnCancle;
        private Button btnConfirm;
        private RadioButton rBtnAutomatic;
        private RadioButton rBtnManual;
        private Label labChooseColor;
        private ColorDialog colorDialog1;
        private Panel pnlColor;
        private ImageButton imgBtnColorChoose;
        private TextBox txtTextHeight;
        private Panel pnlBtn;
    }
}
