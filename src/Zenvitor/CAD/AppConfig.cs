using System;
using System.IO;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The program's settings, kept in config.ini under UserAppDataPath.
    /// </summary>
    public static class AppConfig
    {
        private const string Section = "Setting";

        public static string UserAppDataPath
        {
            get
            {
                // The folder is created on every read, so callers can write into it at once.
                // CreateDirectory does nothing if the folder already exists.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), App.Name);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static Ini Ini
        {
            // Each access builds a new Ini over the same config.ini.
            get { return new Ini(Path.Combine(UserAppDataPath, "config.ini")); }
        }

        public static string AppLanguage { get; set; }

        public static string AppType { get; private set; } = "";

        public static void SetAppType(string appType)
        {
            // A null argument is stored as empty.
            AppType = appType ?? "";
        }

        private static string saveDir;

        /// <summary>
        /// Where saved and converted files go; a folder in the user's documents by default.
        /// </summary>
        public static string SaveDir
        {
            get
            {
                // An empty value, as LoadConfig gives when the setting is missing, falls back to
                // the documents folder. The fallback is kept in saveDir, so SaveConfig writes it
                // out.
                if (string.IsNullOrEmpty(saveDir))
                {
                    saveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), App.Name);
                }
                // The folder is created on every read, so one removed in the meantime is made
                // again.
                Directory.CreateDirectory(saveDir);
                return saveDir;
            }
        }

        public static bool AppShowImageTip { get; set; } = true;

        public static void LoadConfig()
        {
            Ini ini = Ini;
            AppLanguage = ini.Get(Section, "Language", "");
            AppType = ini.Get(Section, "AppType", "");
            saveDir = ini.Get(Section, "SaveDir", "");
            AppShowImageTip = ini.Get(Section, "ShowImageTip", true);
        }

        public static void SaveConfig()
        {
            Ini ini = Ini;
            ini.Write(Section, "Language", AppLanguage ?? "");
            ini.Write(Section, "AppType", AppType);
            ini.Write(Section, "SaveDir", saveDir ?? "");
            ini.Write(Section, "ShowImageTip", AppShowImageTip);
        }

        public static int GetMainWindowHandle()
        {
            // Returns 0 when no handle has been saved.
            return Ini.Get(Section, "MainWindowHandle", 0);
        }

        /// <summary>
        /// Written at once, so a second copy of the program can read it.
        /// </summary>
        public static void SaveMainWindowHandle(int hwnd)
        {
            Ini.Write(Section, "MainWindowHandle", hwnd);
        }
    }
}
