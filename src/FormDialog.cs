/*
 * Form whose Show overloads open modally through ShowDialog, so the base class's DialogResult
 * handling reaches the caller. The constructor chains to FormBase's parameterless constructor,
 * which leaves FormCode null, and then applies the dialog layout with the minimize and maximize
 * boxes turned off.
 */
using System.Windows.Forms;
using Brisalin.WinForm.Utilities;

namespace Brisalin.WinForm.Controls
{
    public class FormDialog : FormBase, IFormDialog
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
            this.SuspendLayout();
            // 
            // FormDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialog";
            this.Text = "FormDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected FormDialog()
            : base()
        {
            // Runs after FormBase's own InitializeComponent, so these settings override the base
            // layout.
            this.InitializeComponent();
        }

        public override void Show(IWin32Window owner)
        {
            // Blocks until the dialog closes. FormBase.Show's ActivateForm step is not used here.
            this.ShowDialog(owner);
        }

        public override void Show()
        {
            this.ShowDialog();
        }
    }
}
