using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The About dialog: the logo, the program's name and its version.
    /// </summary>
    public class AboutForm : HintForm
    {
        public AboutForm()
        {
            // Size is set first, because the logo and label positions below are worked out from
            // Width.
            Size = DpiHelper.GetScaledSize(360, 300);
            Icon = ResMgr.Table.AppIcon;
            BackColor = Color.FromArgb(50, 50, 50);
            TitleText = LangEx.Get("About");
            PictureBox picLogo = new PictureBox
            {
                Image = ResMgr.Table.AboutLogo,
                SizeMode = PictureBoxSizeMode.Zoom,
                Size = DpiHelper.GetScaledSize(128, 128),
            };
            // This centres the logo across the form's current width and puts it 48 scaled pixels
            // from the top.
            picLogo.Location = new Point((Width - picLogo.Width) / 2, DpiHelper.GetScaledValue(48, ScaleXY.Y));
            // The label is as wide as the form and sits 12 scaled pixels below the logo, so its
            // centred text lines up under the logo.
            Label labName = new Label
            {
                Text = App.Name + "\n" + LangEx.Get("Version") + " " + App.Version,
                Font = Fonts.Font16,
                ForeColor = Color.White,
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(0, picLogo.Bottom + DpiHelper.GetScaledValue(12, ScaleXY.Y), Width, DpiHelper.GetScaledValue(60, ScaleXY.Y)),
            };
            Controls.Add(picLogo);
            Controls.Add(labName);
        }
    }
}
