/*
 * Adjusts the default slot component set. It adds low free-spin sounds and uses the regular-wild
 * action plan builder and the diner cash reel sound model. It removes the default start-free-spins
 * popup, and no other popup is installed here.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game268;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents268 : DefaultSlotComponents
	{
		public SlotComponents268(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof (FreeSpinsLowSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(DinerCashReelSoundModelComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
		}
	}
}
