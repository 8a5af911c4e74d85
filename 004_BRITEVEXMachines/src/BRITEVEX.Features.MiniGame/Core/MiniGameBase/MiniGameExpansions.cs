/*
 * Adds an extension that finds every particle renderer node under a scene node and calls Reset on
 * each of them.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.MiniGames.Common
{
    public static class ResetParticlesExtensions
    {
        public static void ResetParticles(this AbstractNode rootObject)
        {
            var particleNodes = rootObject.FindByType<ParticleRendererNode>();
            foreach (var particleNode in particleNodes)
            {
                particleNode.Reset();
            }
        }
    }

}
