/*
 * Editable single-line text. Append and Backspace change Text one character at a time and return
 * whether anything changed. DisplayText falls back to Watermark when Text is empty.
 */
using System.Text;

namespace Evtero.Renderers
{
    public class TextEditLineRenderer : TextLineRenderer
    {
        public int MaxLength { get; set; }

        public string Watermark { get; set; }

        public string DisplayText
        {
            get { return string.IsNullOrEmpty(Text) ? Watermark ?? string.Empty : Text; }
        }

        public bool Append(char symbol)
        {
            var text = Text;
            // A MaxLength of zero or less means no limit. With MaxLength 3, the text "abc" rejects
            // further input.
            if (MaxLength > 0 && text.Length >= MaxLength)
                return false;
            Text = new StringBuilder(text, text.Length + 1).Append(symbol).ToString();
            return true;
        }

        public bool Backspace()
        {
            var text = Text;
            if (text.Length == 0)
                return false;
            Text = text.Substring(0, text.Length - 1);
            return true;
        }
    }
}
