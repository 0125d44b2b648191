/*
 * Declares an internal static control-initialization entry point and a public settings class whose
 * only member is the log save path.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
    internal class CommonSetting
    {
        public static void InitControls(Control c)
        {
        }
    }

    /// <summary>
    /// 当前库项目的初始设置
    /// </summary>
    public class InitializeSettings
    {
        /// <summary>
        /// 日志保存的路径（比如：\\Logs）
        /// </summary>
        public string LogPath { get; set; }
    }
}
