/*
 * Immutable result of markup parsing: the display text and the colored spans over it.
 */
using System.Collections.Generic;

namespace Evtero.Glyph
{
    public sealed class MarkUp
    {
        private static readonly MarkUpSpan[] NoSpans = new MarkUpSpan[0];

        public MarkUp(string text, IReadOnlyList<MarkUpSpan> spans)
        {
            // Null text becomes an empty string and null spans become a shared empty array, so
            // consumers never see null.
            Text = text ?? string.Empty;
            Spans = spans ?? NoSpans;
        }

        public string Text { get; }

        public IReadOnlyList<MarkUpSpan> Spans { get; }
    }
}
