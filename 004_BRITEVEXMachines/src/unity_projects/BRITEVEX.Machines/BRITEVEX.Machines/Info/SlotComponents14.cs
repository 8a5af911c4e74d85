/*
 * Adjusts the default slot component set. The regular-wild action plan builder and the divided
 * icon model replace the defaults, line buttons and regular free-spin sounds are added, and the
 * default start-free-spins popup is removed.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents14 : DefaultSlotComponents
	{
		public SlotComponents14(ComponentFactory serviceLocator) : base(serviceLocator) {}

		protected override void Configure()
		{
			Replace(typeof (ActionPlanBuilderComponent), typeof (RegularWildActionPlanBuilderComponent));
			Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
			Append(typeof(LineButtonsComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
		}
	}
}
