/*
 * Exposes the inherited GetSoundByName lookup as GetScatterSoundByName, passing the scene and name
 * through unchanged.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Editor;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	public class MojoAnticipatorReelSoundModelComponent : AnticipatorReelSoundModelComponent
	{
		public BaseSoundSceneObject GetScatterSoundByName(SceneObject soundScene, string name)
		{
			return GetSoundByName(soundScene, name);
		}
	}
}
