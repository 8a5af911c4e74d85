namespace Evtero.Scene.V3
{
    /// <summary>A leaf node running a particle effect of the art.</summary>
    public class ParticleNode : AbstractNode
    {
        public ParticleNode(Game game) : base(game)
        {
        }
    }
}
