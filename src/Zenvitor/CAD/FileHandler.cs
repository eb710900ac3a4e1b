using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The recently opened drawings, most recent first, kept in config.ini.
    /// </summary>
    public class FileHandler
    {
        private const string Section = "RecentFiles";
        private const int MaxCount = 10;

        public delegate void MenuItemClickEventHandler(string filePath);

        public event MenuItemClickEventHandler MenuItemClick = delegate { };

        private readonly StringCollection fileList = new StringCollection();

        public StringCollection FileList
        {
            get { return fileList; }
        }

        public ToolStripMenuItem RecentFileMenu { get; set; }

        public FileHandler()
        {
            Ini ini = AppConfig.Ini;
            int count = ini.Get(Section, "Count", 0);
            // At most MaxCount entries are read, even if Count says more. Empty and repeated paths
            // are skipped, so the list holds no duplicates; paths that differ only in case count
            // as different.
            for (int i = 0; i < count && i < MaxCount; i++)
            {
                string path = ini.Get(Section, "File" + i, "");
                if (path != "" && !fileList.Contains(path))
                {
                    fileList.Add(path);
                }
            }
        }

        public void AddRecentFile(string path)
        {
            // Removing and then inserting moves an already listed path to the top instead of
            // listing it twice.
            fileList.Remove(path);
            fileList.Insert(0, path);
            // Drops the oldest entries, which sit at the end, until MaxCount remain.
            while (fileList.Count > MaxCount)
            {
                fileList.RemoveAt(MaxCount);
            }

            Ini ini = AppConfig.Ini;
            // Count and every entry are rewritten. Entries past Count left from a longer earlier
            // list stay in the file but are never read.
            ini.Write(Section, "Count", fileList.Count);
            for (int i = 0; i < fileList.Count; i++)
            {
                ini.Write(Section, "File" + i, fileList[i]);
            }
            UpdateMenu();
        }

        public void UpdateMenu()
        {
            if (RecentFileMenu == null)
            {
                return;
            }
            // The menu is rebuilt from scratch, so it always matches the list order.
            RecentFileMenu.DropDownItems.Clear();
            foreach (string path in fileList)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Path.GetFileName(path)) { ToolTipText = path, Tag = path };
                // Each item's handler keeps its own path.
                item.Click += (s, e) => MenuItemClick(path);
                RecentFileMenu.DropDownItems.Add(item);
            }
        }
    }
}
