/*
 * Form with a single FormBase contract that passes an optional form code through to the base and
 * then applies its own designer setup, which only sets the caption and font scaling. It overrides
 * no FormBase behaviour, so load, save, close and DoAsync work as in the base class.
 */
using System.Windows.Forms;
using Brisalin.WinForm.Utilities;

namespace Brisalin.WinForm.Controls
{
    public class FormMultiple : FormBase, IFormMultiple, IDKForm
    {
        #region 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        protected FormMultiple()
            : this(null)
        {
        }

        /// <summary>
        /// Runs after the base constructor, so the caption set here replaces "FormBase".
        /// </summary>
        protected FormMultiple(string formCode)
            : base(formCode)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "FormMultiple";
        }

    }
}
