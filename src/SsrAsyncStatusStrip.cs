/*
 * A status strip with a busy label that fills the free width and a counter label. Communicate sets
 * the busy text and counts each start of communication, and ClearCommTimes resets the count.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 异步通讯状态条：通讯中显示忙碌标志，并显示通讯的次数。
    /// </summary>
    [ToolboxBitmap(typeof(StatusStrip))]
    public class SsrAsyncStatusStrip : StatusStrip
    {
        private readonly ToolStripStatusLabel _lblCommunicate = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _lblCommTimes = new ToolStripStatusLabel();
        private bool _communicate;
        private int _commTimes;

        public SsrAsyncStatusStrip()
        {
            _lblCommunicate.Spring = true;
            _lblCommunicate.TextAlign = ContentAlignment.MiddleLeft;
            this.Items.Add(_lblCommunicate);
            this.Items.Add(_lblCommTimes);
            // Sets the first text, so the counter shows 0 before any communication.
            SetText();
        }

        /// <summary>
        /// 获取或设置是否正在通讯；每次开始通讯计数一次。
        /// </summary>
        [DefaultValue(false)]
        public bool Communicate
        {
            get { return _communicate; }
            set
            {
                // Only a change of value counts, and only from false to true: setting true, true,
                // false, true gives a count of 2.
                if (_communicate != value)
                {
                    _communicate = value;
                    if (value)
                        _commTimes++;
                    SetText();
                }
            }
        }

        /// <summary>
        /// 清除通讯的次数。
        /// </summary>
        public void ClearCommTimes()
        {
            _commTimes = 0;
            SetText();
        }

        private void SetText()
        {
            // Both labels are recomputed from the two fields on every change.
            _lblCommunicate.Text = _communicate ? "通讯中..." : string.Empty;
            _lblCommTimes.Text = "通讯次数：" + _commTimes;
        }
    }
}
