namespace Evtero.Scene.V3
{
    /// <summary>A leaf node drawing a nine-patch image stretched over its BoundingRect.</summary>
    public class NinePatchNode : AbstractNode
    {
        public NinePatchNode(Game game) : base(game)
        {
        }
    }
}
