using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The languages that ship with the program, one table each, and the switch between them.
    /// </summary>
    public static class LanguageHelper
    {
        public const string English = "en";

        public static readonly string[] Languages = { English, "zh-CN" };

        private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

        public static event Action LanguageChanged = delegate { };

        /// <summary>
        /// With no language chosen yet, takes the system's: Chinese for zh*, else English.
        /// </summary>
        public static void Initilize()
        {
            // Any stored value not in Languages, null included, counts as not chosen.
            if (Array.IndexOf(Languages, AppConfig.AppLanguage) < 0)
            {
                // Every culture whose name starts with zh, such as zh-TW, maps to zh-CN.
                AppConfig.AppLanguage = CultureInfo.CurrentUICulture.Name.StartsWith("zh") ? "zh-CN" : English;
            }
        }

        public static void ChangeLanguage(string language)
        {
            // The name is not checked against Languages.
            AppConfig.AppLanguage = language;
            LanguageChanged();
        }

        /// <summary>
        /// One item per language; the current one is checked.
        /// </summary>
        public static void LoadUILangItems(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Clear();
            foreach (string language in Languages)
            {
                // Each language's resource must have a LanguageName line, or the indexer throws
                // KeyNotFoundException.
                ToolStripMenuItem item = new ToolStripMenuItem(Table(language)["LanguageName"]) { Tag = language };
                // foreach gives each lambda its own language, so each item switches to its own
                // language.
                item.Click += (s, e) => ChangeLanguage(language);
                menu.DropDownItems.Add(item);
            }
            Action check = () =>
            {
                foreach (ToolStripMenuItem item in menu.DropDownItems)
                {
                    item.Checked = (string)item.Tag == AppConfig.AppLanguage;
                }
            };
            check();
            LanguageChanged += check;
        }

        internal static Dictionary<string, string> Table(string language)
        {
            Dictionary<string, string> table;
            // The lock lets the first use of a language load and cache its table only once across
            // threads.
            lock (tables)
            {
                // A null language is cached under the empty key.
                if (!tables.TryGetValue(language ?? "", out table))
                {
                    table = new Dictionary<string, string>();
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zenvitor.CAD.Languages." + language + ".lang"))
                    {
                        // A missing resource still caches an empty table, so the resource is not
                        // looked up again.
                        if (stream != null)
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    // Splits at the first '=': "a=b=c" gives key a and value b=c.
                                    // Lines with no '=' or a leading one are skipped, and a later
                                    // duplicate key overwrites an earlier one.
                                    int eq = line.IndexOf('=');
                                    if (eq > 0)
                                    {
                                        table[line.Substring(0, eq)] = line.Substring(eq + 1);
                                    }
                                }
                            }
                        }
                    }
                    tables[language ?? ""] = table;
                }
            }
            return table;
        }
    }
}
