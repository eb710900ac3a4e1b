/*
 * Starts the CAD viewer. Logging and configuration come first, then a single-instance check,
 * global exception logging, library registration, WinForms setup and language setup. The licensing
 * and launch-mode check may change the language and app type, so it runs before the shared
 * CommInfo and CommNative layers are filled from those values. A LanguageChanged handler keeps
 * that shared info in step afterwards. After the main form's message loop ends, config is saved,
 * the native layer is disposed and the single-instance mutex is released.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using Zenvitor.CAD;
using Zenvitor.CommUtilities;
using log4net;
using Zenvitor.WinAPI;
using CommNative = Zenvitor.CommUtilities.Native.CommNative;

namespace Zenvitor.CAD
{
    static class Program
    {
        private static ILog log;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Environment.SetEnvironmentVariable("ZenvitorUserAppDataPath", AppConfig.UserAppDataPath);
            log = LogManager.GetLogger("MainLog");
            log.Info("App starting...");
            LogEnvironmentInfo();

            AppConfig.LoadConfig();

            CheckProgramUnique();

            // Catch mode sends UI-thread exceptions to ThreadException, where they are only
            // logged; WinForms requires this call before any window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (o, e) => { if (log != null) log.Error("Thread Exception: " + e.Exception.ToString()); };
            AppDomain.CurrentDomain.UnhandledException += (o, e) => { if (log != null) log.Error("Domain Exception: " + e.ExceptionObject.ToString()); };
            TaskScheduler.UnobservedTaskException += (o, e) =>
            {
                log.Error("TaskScheduler Exception: " + e.Exception.ToString());
                // Marking the exception observed keeps it from being escalated once it has been
                // logged.
                e.SetObserved();
            };

            CADImport.Protection.Register("licensee", "licensee@vendor.example", "<REGISTRATION_KEY>", false);

            // Both calls must come before the first window is created;
            // SetCompatibleTextRenderingDefault throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LanguageHelper.Initilize();

            // Runs before IsAdsVersion and the CommInfo setup because, when LaunchedByUnlimited is
            // set, it overrides AppConfig.AppType and AppLanguage, which both of those read.
            UnlimitedAuthorizeCheck();
            CommProduct.IsAdsVersion = CommAppInfo.IsAdsType( AppConfig.AppType );
            // CommInfo must be initialized before CommNative, because GetCommAppNativeInfo reads
            // CommInfo.AppInfo.GUID. GetCommWindowInfo reads MainForm.Instance.Handle, which
            // creates the main window handle before Application.Run.
            CommInfo.Init( GetCommWindowInfo(), GetCommAppInfo(),GetCommUrlInfo() );
            // Each native getter returns null if building its info throws, so Init can receive
            // nulls in any of these slots.
            CommNative.Init( GetCommAppNativeInfo(),GetCommProductNativeInfo(),GetCommWindowNativeInfo(),null);

            // Rebuilds everything that carries the language or localized URLs when the user
            // switches language.
            LanguageHelper.LanguageChanged += () =>
            {
                CommInfo.AppInfo.Language = AppConfig.AppLanguage;
                CommInfo.UrlInfo = GetCommUrlInfo();
                CommNative.UpdateProductInfo(GetCommProductNativeInfo(),AppConfig.AppLanguage,App.Name);
                CommNative.UpdateLanguage(AppConfig.AppLanguage);
                Account.InitLimites();
            };

            Account.Initialize();
            // Blocks until the main form closes; the shutdown steps below run only after that.
            Application.Run( MainForm.Instance );

            AppConfig.SaveConfig();
            CommNative.Dispose();

            // Releases the mutex taken in CheckProgramUnique so that a later launch can start.
            SingleInstance.ReleaseMutex();

            log.Info("App exiting...");
        }

        private static void LogEnvironmentInfo()
        {
            log.InfoFormat("System: {0} {1}, {2}.", Environment.OSVersion.ToString(), Environment.Is64BitOperatingSystem ? "64bit" : "32bit",  System.Globalization.CultureInfo.InstalledUICulture.Name);
            log.InfoFormat("App: {0}, {1}.", App.CommonName, App.Version);
        }

        #region CheckUnique

        /// <summary>
        /// A second launch finds the mutex already held. It asks the running window to show itself
        /// through the handle saved in config, then exits with code 1; a handle of 0 or a failed
        /// send is only logged. Any exception is swallowed, so startup continues if the check
        /// itself fails.
        /// </summary>
        private static void CheckProgramUnique()
        {
            try
            {
                //检查程序是否多实例启动
                if (!SingleInstance.CreateMutex())
                {
                    int handle = AppConfig.GetMainWindowHandle();
                    if (handle == 0 || !Win32.SendArgs(new IntPtr(handle), "SHOW_MAIN_WINDOW"))
                    {
                        log.InfoFormat("Failed to notify main window, {0}.", handle.ToString());
                    }

                    Environment.Exit(1);
                }
            }
            catch (Exception)
            { }
        }
        #endregion

        #region CommInfo
        private static CommWindowInfo GetCommWindowInfo()
        {
            CommWindowInfo info = new CommWindowInfo();
            info.Handle = MainForm.Instance.Handle;
            info.Icon = ResMgr.Table.AppIcon;

            return info;
        }

        private static CommAppInfo GetCommAppInfo()
        {
            CommAppInfo info = new CommAppInfo();
            info.Version = App.Version;
            info.Language = AppConfig.AppLanguage;
            info.ActivateType = enumAppActivateType.Builtin;
            info.AppID = App.ProductID;

            return info;
        }

        private static CommUrlInfo GetCommUrlInfo()
        {
            CommUrlInfo info = new CommUrlInfo();
            info.Home = Urls.HomePage;
            info.Forum = Urls.Forum;
            info.Support = Urls.Support;
            info.Order = Urls.Purchase;
            // Renew points to the same purchase page as Order.
            info.Renew = Urls.Purchase;
            
            return info;
        }

        /// <summary>
        /// Queried again on every access, so the result follows the current AppLanguage and
        /// AppType; GetCommProductNativeInfo reads it once per URL.
        /// </summary>
        public static CommProduct.CommProductInfo ProductInfo
        {
            get { return CommProduct.GetProductInfo(CommProduct.enumProductID.CADViewer, AppConfig.AppLanguage, AppConfig.AppType); }
        }

        private static Zenvitor.CommUtilities.Native.CommAppInfo GetCommAppNativeInfo()
        {
            try
            {
                Zenvitor.CommUtilities.Native.CommAppInfo info = new Zenvitor.CommUtilities.Native.CommAppInfo();
                info.AppID = (int)CommProduct.enumProductID.CADViewer;
                info.Name = CommProduct.GetProductIdentify(CommProduct.enumProductID.CADViewer);
                // The localized name is looked up with an empty app type, unlike ProductInfo,
                // which passes AppConfig.AppType.
                info.LocalizedName = CommProduct.GetProductInfo(CommProduct.enumProductID.CADViewer, AppConfig.AppLanguage, "").Name;
                info.AppType = AppConfig.AppType;
                info.AppVersion = App.Version;
                info.Language = AppConfig.AppLanguage;
                info.CommGuid = CommInfo.AppInfo.GUID;
                info.UseMutilLogin = false;

                return info;
            }
            catch { return null; }
        }

        private static Zenvitor.CommUtilities.Native.CommProductInfo GetCommProductNativeInfo()
        {
            try
            {
                Zenvitor.CommUtilities.Native.CommProductInfo info = new Zenvitor.CommUtilities.Native.CommProductInfo();

                info.HomeUrl = ProductInfo.HomeUrl;
                info.ProductUrl = ProductInfo.ProductUrl;
                info.ForumUrl = ProductInfo.ForumUrl;
                info.FAQUrl = ProductInfo.FAQUrl;
                info.SupportUrl = ProductInfo.SupportUrl;
                info.StoreUrl = ProductInfo.StoreUrl;

                return info;
            }
            catch (Exception)
            { return null; }
        }

        private static Zenvitor.CommUtilities.Native.CommWindowInfo GetCommWindowNativeInfo()
        {
            try
            {
                Zenvitor.CommUtilities.Native.CommWindowInfo info = new Zenvitor.CommUtilities.Native.CommWindowInfo();
                info.Icon = ResMgr.Table.AppIcon;

                return info;
            }
            catch { return null; }
        }
        #endregion


        #region Unlimited Auth Check
        private static void UnlimitedAuthorizeCheck()
        {
            Zenvitor.CommUtilities.Native.Unlimited.NativeUnlimited.AuthorizeCheck(false, null);

            // In this launch mode the authorized language and app type replace the configured
            // ones, and the UI language is switched to match.
            if (Zenvitor.CommUtilities.Native.Unlimited.NativeUnlimited.LaunchedByUnlimited)
            {
                AppConfig.AppLanguage = Zenvitor.CommUtilities.Native.Unlimited.NativeUnlimited.AuthorizedAppLanguage;
                AppConfig.SetAppType(Zenvitor.CommUtilities.Native.Unlimited.NativeUnlimited.AuthorizedAppType);
                LanguageHelper.ChangeLanguage( AppConfig.AppLanguage );
            }
        }
        #endregion
    }
}
