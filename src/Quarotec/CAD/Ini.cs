/*
 * Reads and writes typed values in a Windows INI file through the kernel32 private-profile
 * functions. Each Get overload fetches raw text for a section and key through InnerIni.GetINI. It
 * then trims or parses that text, and falls back to the caller's default when the text is empty or
 * cannot be parsed. Each Write overload turns its value into text and passes it to
 * InnerIni.WriteINI. Ini holds only the file path, so calls share no other state and need no
 * particular order.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Quarotec.CAD
{
    internal class Ini
    {
        public string IniFilePath { get; private set; }

        public Ini(string iniFilePath)
        {
            IniFilePath = iniFilePath;
        }

        /// <summary>
        /// A missing file makes GetINI return "" rather than the default, so this empty check is
        /// what yields defaultValue then. A key missing from an existing file already comes back as
        /// the default.
        /// </summary>
        public string Get(string section, string keyName, string defaultValue)
        {
            string v = InnerIni.GetINI(section, keyName, defaultValue, IniFilePath).Trim();
            if (!string.IsNullOrEmpty(v))
            {
                return v;
            }
            return defaultValue;
        }

        public int Get(string section, string keyName, int defaultValue)
        {
            int intValue;
            if (int.TryParse(InnerIni.GetINI(section, keyName, defaultValue.ToString(), IniFilePath), out intValue))
            {
                return intValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// The parse here and the ToString in the float Write overload both use the current
        /// culture's number format.
        /// </summary>
        public float Get(string section, string keyName, float defaultValue)
        {
            float floatValue;
            if (float.TryParse(InnerIni.GetINI(section, keyName, defaultValue.ToString(), IniFilePath), out floatValue))
            {
                return floatValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// The default arrives as "True" or "False" and is lowercased before the comparison. Only
        /// the text "true" gives true, in any letter case and with surrounding spaces trimmed. Any
        /// other non-empty value, such as "yes" or "1", gives false rather than the default.
        /// </summary>
        public bool Get(string section, string keyName, bool defaultValue)
        {
            string v = InnerIni.GetINI(section, keyName, defaultValue.ToString(), IniFilePath).ToLower().Trim();
            if (!string.IsNullOrEmpty(v))
            {
                return string.Compare(v, "true") == 0 ? true : false;
            }
            return defaultValue;
        }

        /// <summary>
        /// Colors are stored as the signed integer from Color.ToArgb, for example opaque white as
        /// -1, and rebuilt with Color.FromArgb. The empty default passed here makes a missing key
        /// fall through to defaultValue.
        /// </summary>
        public Color Get(string section, string keyName, Color defaultValue)
        {
            string strColor = InnerIni.GetINI(section, keyName, "", IniFilePath).Trim();

            if (string.IsNullOrEmpty(strColor))
            {
                return defaultValue;
            }

            int val;
            if (int.TryParse(strColor, out val))
            {
                return Color.FromArgb(val);
            }

            return defaultValue;
        }


        public void Write(string section, string keyName, string strValue)
        {
            InnerIni.WriteINI(section, keyName, strValue, IniFilePath);
        }

        public void Write(string section, string keyName, bool boolValue)
        {
            InnerIni.WriteINI(section, keyName, boolValue.ToString(), IniFilePath);
        }

        public void Write(string section, string keyName, int intValue)
        {
            InnerIni.WriteINI(section, keyName, intValue.ToString(), IniFilePath);
        }

        public void Write(string section, string keyName, float floatValue)
        {
            InnerIni.WriteINI(section, keyName, floatValue.ToString(), IniFilePath);
        }

        public void Write(string section, string keyName, Color colValue)
        {
            InnerIni.WriteINI(section, keyName, colValue.ToArgb().ToString(), IniFilePath);
        }

        private class InnerIni
        {
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
            private static extern int GetPrivateProfileString(
                string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName
            );
            [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode)]
            private static extern int WritePrivateProfileString(
                string lpApplicationName, string lpKeyName, string lpString, string lpFileName
            );

            /// <summary>
            /// The buffer is doubled before every call, so the first attempt uses 2048 characters.
            /// GetPrivateProfileString returns nSize - 1 when it truncates, so a result of 2047 or
            /// more retries with 4096, and so on until the value fits. A missing file or any
            /// exception yields "".
            /// </summary>
            public static System.String GetINI(System.String Section, System.String Key, System.String Value, System.String FileName)
            {
                if (System.IO.File.Exists(FileName))
                {
                    try
                    {
                        System.Text.StringBuilder temp = null;
                        int charLength = 0;
                        int CharCapacity = 1024;
                        do
                        {
                            CharCapacity = CharCapacity * 2;
                            temp = new System.Text.StringBuilder(CharCapacity);
                            charLength = GetPrivateProfileString(Section, Key, Value, temp, temp.Capacity, FileName);
                        }
                        while (charLength >= temp.Capacity - 1);
                        return temp.ToString();
                    }
                    catch
                    {
                    }
                }
                return "";
            }

            /// <summary>
            /// Returns the API result, which is nonzero on success and zero on failure, or -1 when
            /// the call itself throws.
            /// </summary>
            public static long WriteINI(System.String Section, System.String Key, System.String Value, System.String FileName)
            {
                try
                {
                    return WritePrivateProfileString(Section, Key, Value, FileName);
                }
                catch
                {
                }
                return -1;
            }
        }
    }
}
