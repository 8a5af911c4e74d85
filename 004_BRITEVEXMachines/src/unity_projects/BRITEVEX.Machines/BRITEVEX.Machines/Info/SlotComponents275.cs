/*
 * Adjusts the default slot component set. It adds free-spin sounds with states and replaces the
 * reel sound model, the start-free-spins popup, the state machine and the icon model with the
 * NSounds, wild-and-free, gift free spin and divided versions.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Games.Game275;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents275 : DefaultSlotComponents
	{
		public SlotComponents275(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof (FreeSpinsSoundWithStatesComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(NSoundsReelSoundModelComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(WildAndFreeStartFreespinPopupComponent));
			Replace(typeof(GameStateMachineComponent), typeof(GiftFreeSpinStateMachineComponent));
			Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
		}
	}
}
