/*
 * Builds an Effect from an effects resource or by name within a scene resource.
 */
using Evtero.Graphics;
using Evtero.SceneV2.Resource;

namespace Evtero.SceneV2
{
	public interface IEffectBuilder
	{
		Effect BuildEffect(EffectsResource resource);

		Effect BuildEffect(FastString name, SceneResource sr);
	}
}
