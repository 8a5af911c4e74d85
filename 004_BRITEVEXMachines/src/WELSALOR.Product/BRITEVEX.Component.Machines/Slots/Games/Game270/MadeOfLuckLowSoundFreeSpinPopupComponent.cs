/*
 * Treats gift free spins as additional for the low-sound popup. IsAdditionalFreespins returns true
 * as soon as the slot state reports gift free spins, without consulting the base check, so the
 * inherited music preserve and release handlers also act on gift free spins.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckLowSoundFreeSpinPopupComponent : AdditionalLowSoundFreeSpinsPopupComponent
	{
		public MadeOfLuckLowSoundFreeSpinPopupComponent(
			IOverlayFactory loadingOverlayFactory,
			MachinesUIFactory uiFactory,
			FreeSpinsSoundWithStatesComponent sound
		) : base(loadingOverlayFactory, uiFactory, sound)
		{
		}

		protected override bool IsAdditionalFreespins(SpinResponseEx current, SpinResponseEx previous)
		{
			return GameEnvironment.SlotState.IsGiftFreeSpins || base.IsAdditionalFreespins(current, previous);
		}
	}
}
