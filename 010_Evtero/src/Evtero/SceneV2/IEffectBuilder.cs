using Evtero.Graphics;
using Evtero.SceneV2.Resource;

namespace Evtero.SceneV2
{
	/// <summary>Builds the rendering effect a scene's effects resource names (its effects' interfaces joined into one effect).</summary>
	public interface IEffectBuilder
	{
		Effect BuildEffect(EffectsResource resource);

		Effect BuildEffect(FastString name, SceneResource sr);
	}
}
