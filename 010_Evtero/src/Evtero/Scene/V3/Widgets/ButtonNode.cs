/*
 * Concrete button exposing both AbstractButtonNode constructors and adding no behavior.
 */
namespace Evtero.Scene.V3.Widgets
{
    public class ButtonNode : AbstractButtonNode
    {
        public ButtonNode(Game game) : base(game)
        {
        }

        public ButtonNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
