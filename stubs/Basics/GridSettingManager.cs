// Stand-in for Brisalin.IBOSS.PRD.Basics (another product, not to be had here): saves a grid's
// column layout (order, width, visibility) to a file per key and restores it.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brisalin.IBOSS.PRD.Basics.Library
{
    public static class GridSettingManager
    {
        /// <summary>
        /// 设置文件所在的文件夹。
        /// </summary>
        public static string SettingFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Brisalin", "GridSetting");

        public static void SaveGridSetting(DataGridView grid, string key)
        {
            Directory.CreateDirectory(SettingFolder);
            var lines = grid.Columns.Cast<DataGridViewColumn>()
                .Select(c => string.Join("\t", c.Name, c.DisplayIndex, c.Width, c.Visible));
            File.WriteAllLines(GetPath(key), lines);
        }

        public static void InitializeGridSetting(DataGridView grid, string key)
        {
            string path = GetPath(key);
            if (!File.Exists(path))
                return;
            var settings = File.ReadAllLines(path).Select(l => l.Split('\t'))
                .Where(s => s.Length == 4 && grid.Columns.Contains(s[0]))
                .OrderBy(s => int.Parse(s[1]));
            foreach (var s in settings)
            {
                DataGridViewColumn column = grid.Columns[s[0]];
                column.DisplayIndex = Math.Min(int.Parse(s[1]), grid.Columns.Count - 1);
                column.Width = int.Parse(s[2]);
                column.Visible = bool.Parse(s[3]);
            }
        }

        private static string GetPath(string key)
        {
            return Path.Combine(SettingFolder, string.Concat(key.Split(Path.GetInvalidFileNameChars())) + ".txt");
        }
    }
}
