/*
 * Gives feature initialization four scene containers: root, sound, topmost feature layer and
 * bottom panel.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
	public interface IFeatureInitializeResourceContext
	{
		ContainerNode RootScene { get; }
		ContainerNode SoundScene { get; }
		ContainerNode FeatureTopMostLayer { get; }
		ContainerNode BottomPanelLayer { get; }
	}
}
