/*
 * Plays a sound like its base class, but sets it to loop at construction when one is given.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	internal class PlaySoundLoopedAction : PlaySoundAction
	{
		public PlaySoundLoopedAction(BaseSoundSceneObject sound)
			: base(sound)
		{
			if (Sound != null)
				Sound.Loop = true;
		}
	}
}
