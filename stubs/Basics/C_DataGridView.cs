// Stand-in for Brisalin.IBOSS.PRD.Basics (another product, not to be had here): the grid whose
// column layout FormBase saves and restores.
using System.Windows.Forms;

namespace Brisalin.IBOSS.PRD.Basics.BaseControls
{
    public class C_DataGridView : DataGridView
    {
        /// <summary>
        /// 是否保存列的设置（顺序、宽度、显示）。
        /// </summary>
        public bool IsSaveDataGridViewSetting { get; set; }
    }
}
