/*
 * Declares a text-block node subtype that adds nothing beyond its base constructor.
 */
namespace Evtero.Scene.V3
{
    public class MultilineTtfTextNode : TextBlockRendererNode
    {
        public MultilineTtfTextNode(Game game) : base(game)
        {
        }
    }
}
