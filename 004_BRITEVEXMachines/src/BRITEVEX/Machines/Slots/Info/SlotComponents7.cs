/*
 * Configures game 7 from the defaults. It uses the plain RegularWild action plan builder, adds
 * line buttons and the infinite free-spin sound, and removes the default free-spin start popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents7 : DefaultSlotComponents
	{
		public SlotComponents7(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
			Append(typeof(LineButtonsComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Append(typeof(FreeSpinsInfiniteSoundComponent));
		}
	}
}
