using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>One line of text: its bounds are the sum of the glyph advances by the glyph map's line height.</summary>
    public class TextLineRenderer : TextRenderer
    {
        protected override Size MeasureText(string text)
        {
            return Context.GetRenderParameters(text).Bounds;
        }
    }
}
