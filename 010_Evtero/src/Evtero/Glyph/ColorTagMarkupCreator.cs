/*
 * Turns text with [color=...] and [/color] tags into display text plus colored spans. Tags are
 * removed from the output, and nested tags are tracked on a stack of (output position, color)
 * pairs. A tag left unclosed runs to the end of the text. Text without '[' is returned as is, with
 * no spans.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Evtero.Glyph
{
    // tag syntax chosen: no file of the sources gives it
    public sealed class ColorTagMarkupCreator : IMarkupCreator
    {
        private const string OpenPrefix = "[color=";
        private const string Close = "[/color]";

        public MarkUp Create(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
                return new MarkUp(text, null);

            var shown = new StringBuilder(text.Length);
            var spans = new List<MarkUpSpan>();
            var open = new Stack<KeyValuePair<int, Color>>();
            int i = 0;
            while (i < text.Length)
            {
                Color color;
                int tagEnd;
                if (TryReadOpenTag(text, i, out color, out tagEnd))
                {
                    open.Push(new KeyValuePair<int, Color>(shown.Length, color));
                    i = tagEnd;
                }
                else if (open.Count > 0 && string.CompareOrdinal(text, i, Close, 0, Close.Length) == 0)
                {
                    var start = open.Pop();
                    // Spans that cover no output characters are dropped. Example:
                    // "[color=#FF0000]ab[/color]" gives the text "ab" and a span with start 0 and
                    // length 2.
                    if (shown.Length > start.Key)
                        spans.Add(new MarkUpSpan(start.Key, shown.Length - start.Key, start.Value));
                    i += Close.Length;
                }
                else
                {
                    shown.Append(text[i]);
                    i++;
                }
            }
            // Tags still open at the end of the text close at the end of the output.
            while (open.Count > 0)
            {
                var start = open.Pop();
                if (shown.Length > start.Key)
                    spans.Add(new MarkUpSpan(start.Key, shown.Length - start.Key, start.Value));
            }
            // Inner tags close first, so their spans are added before their outer spans even
            // though they start later; sorting restores start order.
            spans.Sort((a, b) => a.Start.CompareTo(b.Start));
            return new MarkUp(shown.ToString(), spans);
        }

        private static bool TryReadOpenTag(string text, int at, out Color color, out int end)
        {
            color = default(Color);
            end = at;
            // When an opening tag is malformed this returns false, and the caller copies its
            // characters as literal text one at a time.
            if (string.CompareOrdinal(text, at, OpenPrefix, 0, OpenPrefix.Length) != 0)
                return false;
            int valueStart = at + OpenPrefix.Length;
            int close = text.IndexOf(']', valueStart);
            if (close < 0)
                return false;
            var value = text.Substring(valueStart, close - valueStart).Trim();
            // A leading '#' is optional.
            if (value.StartsWith("#"))
                value = value.Substring(1);
            uint rgba;
            if ((value.Length != 6 && value.Length != 8) ||
                !uint.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
                return false;
            // Six hex digits mean RGB, with a full alpha byte of FF appended; eight digits are
            // used as they are. Example: FF8000 becomes FF8000FF, and the Color constructor
            // receives FF, 80, 00, FF from the most significant byte down.
            if (value.Length == 6)
                rgba = (rgba << 8) | 0xFF;
            color = new Color((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
            end = close + 1;
            return true;
        }
    }
}
