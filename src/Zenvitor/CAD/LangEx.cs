namespace Zenvitor.CAD
{
    /// <summary>
    /// The texts of the current language.
    /// </summary>
    public static class LangEx
    {
        /// <summary>
        /// A key missing from the current language falls back to English, then to the key.
        /// </summary>
        public static string Get(string key)
        {
            string text;
            if (LanguageHelper.Table(AppConfig.AppLanguage).TryGetValue(key, out text)
                || LanguageHelper.Table(LanguageHelper.English).TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }
}
