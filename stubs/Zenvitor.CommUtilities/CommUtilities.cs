// Stand-in for the maker's shared library Zenvitor.CommUtilities: app and product information,
// feedback, the update check, the single-instance lock and small Control helpers. It keeps what
// it is given, uploads nothing and reaches no server. See the README.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zenvitor.CommUtilities
{
    public enum enumAppActivateType { Builtin, Online }

    public class CommAppInfo
    {
        public string Version { get; set; }
        public string Language { get; set; }
        public enumAppActivateType ActivateType { get; set; }
        public int AppID { get; set; }
        public string GUID { get; } = Guid.NewGuid().ToString();
        public static bool IsAdsType(string appType) => string.Equals(appType, "ads", StringComparison.OrdinalIgnoreCase);
    }

    public class CommUrlInfo
    {
        public string Home { get; set; }
        public string Forum { get; set; }
        public string Support { get; set; }
        public string Order { get; set; }
        public string Renew { get; set; }
    }

    public class CommWindowInfo
    {
        public IntPtr Handle { get; set; }
        public Icon Icon { get; set; }
    }

    public static class CommInfo
    {
        public static CommWindowInfo WindowInfo { get; private set; }
        public static CommAppInfo AppInfo { get; private set; }
        public static CommUrlInfo UrlInfo { get; set; }

        public static void Init(CommWindowInfo window, CommAppInfo app, CommUrlInfo urls)
        {
            WindowInfo = window;
            AppInfo = app;
            UrlInfo = urls;
        }
    }

    public static class CommProduct
    {
        public enum enumProductID { CADViewer = 1 }

        /// <summary>The native library's product addresses, with the product's name.</summary>
        public class CommProductInfo : Native.CommProductInfo
        {
            public string Name { get; set; }
        }

        public static bool IsAdsVersion { get; set; }

        public static string GetProductIdentify(enumProductID id) => id.ToString();

        /// <summary>Built from the URLs the program handed to CommInfo; nothing is fetched.</summary>
        public static CommProductInfo GetProductInfo(enumProductID id, string language, string appType)
        {
            var urls = CommInfo.UrlInfo ?? new CommUrlInfo();
            return new CommProductInfo
            {
                Name = GetProductIdentify(id),
                HomeUrl = urls.Home,
                ProductUrl = urls.Home,
                ForumUrl = urls.Forum,
                FAQUrl = urls.Support,
                SupportUrl = urls.Support,
                StoreUrl = urls.Order,
            };
        }
    }

    public static class Config
    {
        public static string CommUtilitiesLogFile => Path.Combine(AppDataFolder, "CommUtilities.log");
        internal static string AppDataFolder =>
            Environment.GetEnvironmentVariable("ZenvitorUserAppDataPath") is string p && p.Length > 0
                ? p : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
    }

    public static class FileManager
    {
        public static void OpenWebUrl(string url)
        {
            try { Process.Start(url); }
            catch (Exception) { MessageBox.Show(url); }
        }
    }

    /// <summary>Collects log files and, in place of an upload, copies them into a dated folder.</summary>
    public static class Feedback
    {
        static readonly List<string> files = new List<string>();

        public static void AddLogFile(string path, bool delete)
        {
            if (File.Exists(path) && !files.Contains(path)) files.Add(path);
        }

        /// <summary>Returns the folder the files were copied to.</summary>
        public static string SubmitFeedback()
        {
            string dir = Path.Combine(Config.AppDataFolder, "feedback", DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            Directory.CreateDirectory(dir);
            foreach (var f in files)
            {
                // Log files may still be open for writing.
                using (var src = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var dst = File.Create(Path.Combine(dir, Path.GetFileName(f))))
                    src.CopyTo(dst);
            }
            files.Clear();
            MessageBox.Show("The log files were saved to " + dir + ".", "Feedback");
            return dir;
        }
    }

    /// <summary>Compares the program's version with the one written in a local file named by
    /// the environment variable ZenvitorLatestVersionFile; nothing is downloaded.</summary>
    public static class Updater
    {
        public const string LatestVersionVariable = "ZenvitorLatestVersionFile";

        static Version Latest()
        {
            string file = Environment.GetEnvironmentVariable(LatestVersionVariable);
            return !string.IsNullOrEmpty(file) && File.Exists(file) && Version.TryParse(File.ReadAllText(file).Trim(), out var v) ? v : null;
        }

        static Version Current => Version.Parse(CommInfo.AppInfo?.Version ?? "0.0");

        public static void Check()
        {
            var latest = Latest();
            if (latest == null) MessageBox.Show("The update check is not available.", "Update");
            else if (latest > Current) MessageBox.Show("Version " + latest + " is available.", "Update");
            else MessageBox.Show("The program is up to date.", "Update");
        }

        public static void CheckSilent()
        {
            var latest = Latest();
            if (latest != null && latest > Current) MessageBox.Show("Version " + latest + " is available.", "Update");
        }
    }

    /// <summary>One running copy per user: a lock on a file in the user's app data, which other
    /// processes see.</summary>
    public static class SingleInstance
    {
        static FileStream lockFile;

        public static bool CreateMutex()
        {
            try
            {
                Directory.CreateDirectory(Config.AppDataFolder);
                var file = new FileStream(Path.Combine(Config.AppDataFolder, "instance.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                try { file.Lock(0, 1); }
                catch (IOException) { file.Dispose(); throw; }
                lockFile = file;
                return true;
            }
            catch (IOException) { return false; }
        }

        public static void ReleaseMutex()
        {
            lockFile?.Dispose();
            lockFile = null;
        }
    }

    public static class ControlExtensions
    {
        public static void SafeInvokeCallback(this Control control, Action action)
        {
            if (control.IsDisposed) return;
            if (control.InvokeRequired) control.Invoke(action);
            else action();
        }

        public static void SafeBeginInvokeCallback(this Control control, Action action)
        {
            if (control.IsDisposed) return;
            if (control.InvokeRequired || control.IsHandleCreated) control.BeginInvoke(action);
            else action();
        }
    }
}

namespace Zenvitor.CommUtilities.Native
{
    public class CommAppInfo
    {
        public int AppID { get; set; }
        public string Name { get; set; }
        public string LocalizedName { get; set; }
        public string AppType { get; set; }
        public string AppVersion { get; set; }
        public string Language { get; set; }
        public string CommGuid { get; set; }
        public bool UseMutilLogin { get; set; }
    }

    public class CommProductInfo
    {
        public string HomeUrl { get; set; }
        public string ProductUrl { get; set; }
        public string ForumUrl { get; set; }
        public string FAQUrl { get; set; }
        public string SupportUrl { get; set; }
        public string StoreUrl { get; set; }
    }

    public class CommWindowInfo
    {
        public Icon Icon { get; set; }
    }

    public static class CommNative
    {
        public static CommAppInfo AppInfo { get; private set; }
        public static CommProductInfo ProductInfo { get; private set; }
        public static CommWindowInfo WindowInfo { get; private set; }
        public static string Language { get; private set; }

        public static void Init(CommAppInfo app, CommProductInfo product, CommWindowInfo window, object callbacks)
        {
            AppInfo = app;
            ProductInfo = product;
            WindowInfo = window;
            Language = app?.Language;
        }

        public static void UpdateProductInfo(CommProductInfo product, string language, string appName)
        {
            ProductInfo = product;
            Language = language;
        }

        public static void UpdateLanguage(string language) => Language = language;

        public static void Dispose() { AppInfo = null; ProductInfo = null; WindowInfo = null; }
    }
}

namespace Zenvitor.CommUtilities.Native.Passport
{
    /// <summary>Sign-in and billing of the maker's account service: nobody is signed in and the
    /// product is not activated. Only a test's own call to the setter changes that.</summary>
    public static class Passport
    {
        static bool activated;
        public static IntPtr WindowHandle { get; private set; }
        public static event Action ActivatedStatusChanged;

        public static bool IsActivated
        {
            get => activated;
            set
            {
                if (activated == value) return;
                activated = value;
                ActivatedStatusChanged?.Invoke();
            }
        }

        public static void UIInit(IntPtr handle, bool showLogin) => WindowHandle = handle;
    }
}

namespace Zenvitor.CommUtilities.Native.Unlimited
{
    /// <summary>Licence check of the maker's bundle launcher: it always refuses.</summary>
    public static class NativeUnlimited
    {
        public static bool LaunchedByUnlimited { get; private set; }
        public static string AuthorizedAppLanguage { get; private set; }
        public static string AuthorizedAppType { get; private set; }
        public static bool AuthorizeCheck(bool showUI, object callback) { LaunchedByUnlimited = false; return false; }
    }
}

namespace Zenvitor.WinAPI
{
    using System.Runtime.InteropServices;

    public static class Win32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>Window messages do not cross processes here: nothing is sent.</summary>
        public static bool SendArgs(IntPtr hwnd, string text) => false;
    }
}

namespace Zenvitor.WinApi.User32
{
    public static class WindowMessage
    {
        public const int WM_NCLBUTTONDOWN = 0x00A1;
    }
}
