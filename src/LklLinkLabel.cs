/*
 * Provides a transparent, auto-sizing link label that can be disabled during an asynchronous
 * operation. Unlike the button, check box and radio button, it keeps no record of focus:
 * BeginAsync saves the enabled state and then disables the label, and EndAsync only restores that
 * state.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    [ToolboxBitmap(typeof(LinkLabel))]
    public class LklLinkLabel : LinkLabel, IDKControl, IAsyncControl
    {
        #region ctor
        public LklLinkLabel()
        {
            base.AutoSize = true;
            base.BackColor = Color.Transparent;
        }
        #endregion

        #region public property

        [DefaultValue(true)]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        #endregion

        #region IAsyncControl 成员

        private bool _asyncBeginStatus;

        /// <summary>
        /// Disables the control but leaves doFocus untouched; EndAsync restores the enabled state.
        /// </summary>
        public virtual void BeginAsync(ref bool doFocus)
        {
            _asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }

        public virtual void EndAsync()
        {
            // Restores the Enabled value saved by the most recent BeginAsync.
            this.Enabled = _asyncBeginStatus;
        }

        #endregion
    }
}
