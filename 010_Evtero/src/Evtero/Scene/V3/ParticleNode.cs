/*
 * Declares a particle renderer node subtype that adds nothing beyond its base constructor.
 */
namespace Evtero.Scene.V3
{
    public class ParticleNode : ParticleRendererNode
    {
        public ParticleNode(Game game) : base(game)
        {
        }
    }
}
