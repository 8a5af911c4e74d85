namespace Evtero.Glyph
{
    /// <summary>Reads a text as written into what a text renderer lays out: the text to show and its styled spans.</summary>
    public interface IMarkupCreator
    {
        MarkUp Create(string text);
    }
}
