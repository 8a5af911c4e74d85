/*
 * Posts "pause" to an ancestor state machine requiring that state; without such an ancestor, it
 * falls back to stopping the sound.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	internal class PauseSoundAction : BaseSoundAction
	{
		public PauseSoundAction(BaseSoundSceneObject sound)
			: base(sound, true)
		{
		}

		protected override string StateName
		{
			get { return "pause"; }
		}

		protected override void ExecuteSoundAction()
		{
			Sound.Stop();
		}
	}
}
