/*
 * Runs a small dialog for setting the colour and text height of a drawing's dimension annotations.
 * Assigning CadImage takes the starting colour from the first dimension entity and saves it for
 * Cancel. Colour picks update the swatch panel at once. Confirm reads the height only in manual
 * mode, raises AnnProChanged and closes; Cancel restores the saved colour and closes without
 * raising it. Caption texts come from LangEx and are refreshed on every LanguageChanged until
 * Dispose unsubscribes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CADImport;

namespace Zenvitor.CAD
{
    public partial class AnnInstallForm : HintForm
    {
        public delegate void AnnInstallFormEventHandler(AnnInstallForm sender);
        /// <summary>
        /// Starting with an empty handler lets btnConfirm_Click raise the event with no null check.
        /// It is raised only by Confirm, so subscribers read AnnColor and TextHeight after the user
        /// accepts.
        /// </summary>
        public event AnnInstallFormEventHandler AnnProChanged = (c) => { };

        /// <summary>
        /// The colour Cancel writes back. CadImage seeds it from the drawing, and each accepted
        /// colour pick replaces it.
        /// </summary>
        Color colorTemp;
        CADEntityCollection cadEntity;
        private Color annColor;

        public Color AnnColor
        {
            get { return annColor; }
            // Only a real change repaints the swatch, so the current colour is always what
            // pnlColor shows.
            set
            {
                if (annColor != value)
                {
                    annColor = value;

                    pnlColor.BackColor = annColor;
                }
            }
        }

        private double textHeight;

        public double TextHeight
        {
            get { return textHeight; }
            set
            {
                if (textHeight != value)
                {
                    textHeight = value;
                }
            }
        }

        private CADImage cadImage;

        public CADImage CadImage
        {
            get { return cadImage; }
            set
            {
                if (cadImage != value)
                {
                    cadImage = value;
                    // Only the first DIMENSION entity is used. If the drawing has none, AnnColor
                    // and colorTemp keep their earlier values.
                    cadEntity = cadImage.Converter.Entities;
                    foreach (CADEntity cad in cadEntity)
                    {
                        if (cad.EntType == EntityType.DIMENSION)
                        {
                            CADDimension dim = cad as CADDimension;
                            AnnColor = colorTemp = dim.Color;
                            break;
                        }
                    }
                }
            }
        }

        public AnnInstallForm()
        {
            InitializeComponent();

            Icon = ResMgr.Table.AppIcon;

            // Called once directly so the texts are set before the first show, then subscribed so
            // later language switches update them.
            OnLanguageChanged();
            LoadVisualStyles();

            LanguageHelper.LanguageChanged += OnLanguageChanged;
        }

        void OnLanguageChanged()
        {
            TitleText = LangEx.Get("AnnotationInstall");

            gBoxAnnColor.Text = LangEx.Get("AnnColor");
            labCurrentColor.Text = LangEx.Get("CurrentColor");
            labChooseColor.Text = LangEx.Get("ChooseColor");

            rBtnAutomatic.Text = LangEx.Get("Automatic");
            rBtnManual.Text = LangEx.Get("Manual");

            btnCancle.Text = LangEx.Get("Cancle");
            btnConfirm.Text = LangEx.Get("Confirm");

            gBoxAnnTextHeight.Text = LangEx.Get("TextHeight");
        }

        void LoadVisualStyles()
        {
            imgBtnColorChoose.ImageSize = DpiHelper.GetScaledSize(22, 22);
            imgBtnColorChoose.SetImages(
                SvgImageHelper.GetImage(Zenvitor.CAD.Properties.Resources.chooseColorNormal, imgBtnColorChoose.ImageSize),
                SvgImageHelper.GetImage(Zenvitor.CAD.Properties.Resources.chooseColorDown, imgBtnColorChoose.ImageSize),
                SvgImageHelper.GetImage(Zenvitor.CAD.Properties.Resources.chooseColorDown, imgBtnColorChoose.ImageSize));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Each load starts in automatic mode. Enabled is set directly because rBtnManual's
            // CheckedChanged fires only if its own state changes.
            rBtnAutomatic.Checked = true;

            txtTextHeight.Enabled = rBtnManual.Checked;

            UpdateLayout();
            this.SizeChanged += (c, f) =>
            {
                UpdateLayout();
            };
        }

        void UpdateLayout()
        {
            // Centres items vertically in their group box. At the designer sizes, a 72-high box
            // and a 22-high swatch give y = (72 - 22) / 2 = 25.
            pnlColor.Location = new Point(labCurrentColor.Location.X + labCurrentColor.Width, (gBoxAnnColor.Height - pnlColor.Height) / 2);
            labChooseColor.Location = new Point(pnlColor.Right + 60, labCurrentColor.Location.Y);
            imgBtnColorChoose.Location = new Point(labChooseColor.Right, (gBoxAnnColor.Height - imgBtnColorChoose.Height) / 2);

            rBtnManual.Location = new Point(rBtnAutomatic.Right + 95, rBtnAutomatic.Location.Y);
            txtTextHeight.Location = new Point(rBtnManual.Right, (gBoxAnnTextHeight.Height - txtTextHeight.Height) / 2);

            // Splits the button panel into two halves and centres one button in each. At the
            // designer's 480 × 79 panel and 75 × 23 buttons, halves are 240 wide and 39 high:
            // Cancel lands at (82, 28) and Confirm at (322, 28).
            int btnWidth = pnlBtn.Width / 2;
            int btnHeitgt = pnlBtn.Height / 2;
            btnCancle.Location = new Point((btnWidth - btnCancle.Width) / 2, btnHeitgt - btnCancle.Height / 2);
            btnConfirm.Location = new Point(btnWidth + (btnWidth - btnConfirm.Width) / 2, btnHeitgt - btnConfirm.Height / 2);
        }

        private void imgBtnColorChoose_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                // Saves the colour shown before this accepted pick, and Cancel writes it back; with
                // no accepted pick Cancel writes back the drawing's colour. A dismissed colour
                // dialog leaves both the colour and this saved value unchanged.
                colorTemp = AnnColor;
                AnnColor = colorDialog1.Color;
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (txtTextHeight.Enabled)
            {
                // The height is read only in manual mode; in automatic mode TextHeight keeps its
                // earlier value. An empty box, or pasted text that is no number, gives 0.
                TextHeight = double.TryParse(txtTextHeight.Text, out double height) ? height : 0;
            }

            AnnProChanged(this);
            this.Close();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            // Restoring through AnnColor also repaints the swatch. The form closes without raising
            // AnnProChanged.
            AnnColor = colorTemp;
            this.Close();
        }

        private void txtTextHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace get through. A decimal point or minus sign cannot be
            // typed, so typed heights are whole, non-negative numbers.
            if (e.KeyChar != '\b' && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void rBtnManual_CheckedChanged(object sender, EventArgs e)
        {
            txtTextHeight.Enabled = rBtnManual.Checked;
        }

    }
}
