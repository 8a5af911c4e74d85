/*
 * Holds a particle system for a node. When a non-null system is assigned, it is given the node's
 * FramePulse and begun, and Reset begins it again.
 */
using Evtero.Particles;

namespace Evtero.Scene.V3
{
    public class ParticleRendererNode : AbstractNode
    {
        private AbstractParticleSystem _particleSystem;

        public ParticleRendererNode(Game game) : base(game)
        {
        }

        public AbstractParticleSystem ParticleSystem
        {
            get { return _particleSystem; }
            set
            {
                // Assigning null just clears the field. The old system is not touched.
                _particleSystem = value;
                if (_particleSystem != null)
                {
                    _particleSystem.FramePulse = FramePulse;
                    _particleSystem.Begin();
                }
            }
        }

        public void Reset()
        {
            if (_particleSystem != null)
            {
                // Does nothing when no system is set.
                _particleSystem.Begin();
            }
        }
    }
}
