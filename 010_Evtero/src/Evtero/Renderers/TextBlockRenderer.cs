using Evtero.Graphics;
using Evtero.TextUtils;

namespace Evtero.Renderers
{
    /// <summary>
    /// A block of text wrapped word by word at the width of its Size (line breaks kept); its bounds are
    /// the widest line (at least the Size's width) by the lines' heights.
    /// </summary>
    public class TextBlockRenderer : TextRenderer
    {
        private static readonly StringTokenizer Tokenizer = new StringTokenizer();
        private readonly ITextFormater _formater = new WrapTextFormater();

        protected override Size MeasureText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return new Size(Size.Width, 0);
            return _formater.FormatLines(Tokenizer.Tokenize(text), Context, Size, false).Bounds;
        }
    }
}
