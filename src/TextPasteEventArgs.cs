/*
 * Carries the text for a cancelable paste event. Handlers can cancel the paste and read the text,
 * but only this assembly can replace it, through the internal setter.
 */
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    public class TextPasteEventArgs : CancelEventArgs
    {
        private string _pasteText;

        public TextPasteEventArgs()
            : base()
        { }
        public TextPasteEventArgs(bool cancel)
            : base(cancel)
        { }
        public TextPasteEventArgs(string pasteText)
            : base()
        { this._pasteText = pasteText;}
        public TextPasteEventArgs(string pasteText, bool cancel)
            : base(cancel)
        { this._pasteText = pasteText;}

        public string PasteText
        {
            get { return _pasteText; }
            internal set { _pasteText = value; }
        }
    }
}
