using System.Text;

namespace Evtero.Renderers
{
    /// <summary>
    /// The line of an editable text field: typed characters are added while the text is shorter than MaxLength
    /// (0: no limit) and BackSpace takes the last one off; Watermark is the hint shown (DisplayText) while the text is empty.
    /// </summary>
    public class TextEditLineRenderer : TextLineRenderer
    {
        public int MaxLength { get; set; }

        public string Watermark { get; set; }

        /// <summary>What the field shows: the text, or the watermark while there is no text.</summary>
        public string DisplayText
        {
            get { return string.IsNullOrEmpty(Text) ? Watermark ?? string.Empty : Text; }
        }

        /// <summary>Adds a typed character; false when MaxLength is reached.</summary>
        public bool Append(char symbol)
        {
            var text = Text;
            if (MaxLength > 0 && text.Length >= MaxLength)
                return false;
            Text = new StringBuilder(text, text.Length + 1).Append(symbol).ToString();
            return true;
        }

        /// <summary>Takes the last character off; false when the text is empty.</summary>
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
