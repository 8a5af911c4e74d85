/*
 * A free-spin sound component. Its low and high sound switches, background restore and icon sound
 * run only while the slot is in free spins. The autospin hold-action hook is overridden with an
 * empty body, so nothing is subscribed there.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components
{
	class FreeSpinsLowSoundWithAutoSpinBaseSoundComponent : FreeSpinsLowSoundComponent
	{
		protected internal override void LowSound()
		{
			ConditionalSoundPlay(base.LowSound);
		}

		protected internal override void HighSound()
		{
			ConditionalSoundPlay(base.HighSound); 
			
		}

		protected override void SubscribeHoldActionOnAutospins()
		{
			
		}

		protected override void RestoreBackgroundSound()
		{
			ConditionalSoundPlay(StartBgSound);
		}

		protected override void PlayIconSound()
		{
			ConditionalSoundPlay(EndBgSound);
		}

		private void ConditionalSoundPlay(Action method)
		{
			if(GameEnvironment.SlotState.IsFreespins)
				method();
		}
	}
}
