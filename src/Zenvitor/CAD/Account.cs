using System;
using System.Windows.Forms;
using Zenvitor.CommUtilities;
using Zenvitor.CommUtilities.Native.Passport;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The user's account: activation comes from the Passport service.
    /// </summary>
    public static class Account
    {
        private static bool isActived;

        public static bool IsActived
        {
            get { return isActived; }
        }

        /// <summary>
        /// The empty delegate lets the event be raised when nothing has subscribed.
        /// </summary>
        public static event Action PassportActivatedStatusChanged = delegate { };

        public static void Initialize()
        {
            InitLimites();
            // Removing the handler before adding it means a second Initialize call does not
            // subscribe it twice.
            Passport.ActivatedStatusChanged -= OnPassportActivatedStatusChanged;
            Passport.ActivatedStatusChanged += OnPassportActivatedStatusChanged;
        }

        /// <summary>
        /// Takes the activation state from Passport; the trial limits follow it.
        /// </summary>
        public static void InitLimites()
        {
            isActived = Passport.IsActivated;
        }

        private static void OnPassportActivatedStatusChanged()
        {
            // The flag is refreshed before the event is raised, so listeners read the new
            // IsActived.
            InitLimites();
            PassportActivatedStatusChanged();
        }

        public static void Display()
        {
            MessageForm.Show(LangEx.Get(IsActived ? "AccountStateActivated" : "AccountState"), LangEx.Get("Account"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Purchase()
        {
            FileManager.OpenWebUrl(Urls.Purchase);
        }
    }
}
