/*
 * Abstract text box for code entry. Its constructor forces typed letters to upper case and turns
 * the input method editor off. It then hides both settings from the designer and from
 * serialization, so a form cannot store other values for them.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 限制编码输入的文本框基类。
    /// 字母大写，禁止输入法。
    /// </summary>
    public abstract class TextBoxCodeBase : TextBoxRejected
    {
        public TextBoxCodeBase()
        {
            this.CharacterCasing = CharacterCasing.Upper;
            this.ImeMode = ImeMode.Off;//ImeMode.Off 强制转换英文输入模式.
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new CharacterCasing CharacterCasing
        {
            get { return base.CharacterCasing; }
            set { base.CharacterCasing = value; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }
        /// <summary>
        /// Returning false keeps the input method editor from being enabled on this control,
        /// backing up the ImeMode set in the constructor.
        /// </summary>
        protected override bool CanEnableIme
        {
            get { return false; }
        }
    }
}
