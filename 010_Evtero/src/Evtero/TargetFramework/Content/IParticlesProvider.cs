/*
 * Contract for a source that supplies a ParticleResource.
 */
using Evtero.Particles;

namespace Evtero.Content {
	public interface IParticlesProvider {
		ParticleResource GetParticleResource();
	}
}
