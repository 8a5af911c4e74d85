namespace Evtero.Scene.V3
{
    /// <summary>A leaf node running a particle effect of the art: the particle renderer node under the top panel's name for it.</summary>
    public class ParticleNode : ParticleRendererNode
    {
        public ParticleNode(Game game) : base(game)
        {
        }
    }
}
