using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// Tells the user that a feature needs the full version.
    /// </summary>
    public static class TrialHelper
    {
        /// <summary>
        /// With onlyWhenUnactivated, an activated account is not warned.
        /// </summary>
        public static void WarnTrial(bool onlyWhenUnactivated)
        {
            if (onlyWhenUnactivated && Account.IsActived)
            {
                return;
            }
            if (MessageForm.Show(LangEx.Get("TrialWarning"), App.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                Account.Purchase();
            }
        }
    }
}
