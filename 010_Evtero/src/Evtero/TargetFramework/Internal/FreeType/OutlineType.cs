/*
 * Outline modes for glyphs: None, Normal, Outside and Inside.
 */
namespace Evtero.FreeType
{
    public enum OutlineType
    {
        None,
        Normal,
        Outside,
        Inside
    }
}
