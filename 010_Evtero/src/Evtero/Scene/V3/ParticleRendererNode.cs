using Evtero.Particles;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A leaf node running a particle effect of the art. Other versions name it ParticleRendererNode (the mini games reset
    /// every one under a root by that type), others ParticleNode (the top panel's progress particles): ParticleNode is this node.
    /// </summary>
    public class ParticleRendererNode : AbstractNode
    {
        private AbstractParticleSystem _particleSystem;

        public ParticleRendererNode(Game game) : base(game)
        {
        }

        /// <summary>The effect's particle system: it runs on the node's frame pulse from when it is given.</summary>
        public AbstractParticleSystem ParticleSystem
        {
            get { return _particleSystem; }
            set
            {
                _particleSystem = value;
                if (_particleSystem != null)
                {
                    _particleSystem.FramePulse = FramePulse;
                    _particleSystem.Begin();
                }
            }
        }

        /// <summary>Starts the effect over (as the older ParticleSceneObject's Reset).</summary>
        public void Reset()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Begin();
            }
        }
    }
}
