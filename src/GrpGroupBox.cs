/*
 * Group box whose background defaults to transparent, so the parent's background shows through.
 * BackColor is overridden only to carry the Transparent DefaultValue, so the designer neither
 * writes it out nor marks it changed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    #region GrpGroupBox / 分组框控件扩展类
    /// <summary>
    /// 分组框控件扩展类。
    /// </summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class GrpGroupBox : GroupBox, IDKControl
    {
        #region Methods / 方法

        /// <summary>
        /// 构造函数。
        /// </summary>
        public GrpGroupBox()
            : base()
        {
            this.BackColor = Color.Transparent;
        }

        #endregion

        #region Properties / 属性

        /// <summary>
        /// 获取或设置控件的背景色。
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor; ;
            }

            set
            {
                base.BackColor = value;
            }
        }
        #endregion
    }
    #endregion
}
