namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A widget whose Clicked fires when a touch pressed inside it is released inside it (see AbstractButtonNode).</summary>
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
