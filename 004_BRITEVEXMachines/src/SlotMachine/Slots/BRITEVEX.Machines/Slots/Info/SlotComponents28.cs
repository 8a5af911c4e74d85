/*
 * Overrides Configure for one game. It appends line buttons, free-spin sound, a win-multiplier
 * requestor and its popup, removes the default free-spin start popup, and substitutes the action
 * plan builder and the bottom panel base type.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game28;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents28 : DefaultSlotComponents
	{
		public SlotComponents28(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(FlamingoActionPlanBuilderComponent));
			// The type replaced here is BottomPanelComponentBase, not the
			// DefaultBottomPanelComponent that other games in this document replace.
			Replace(typeof(BottomPanelComponentBase), typeof(DoubleBottomPanelComponent));
			Append(typeof(MultiplyWinRequestorComponent));
			Append(typeof(FlamingoMultiplyWinPopupComponent));
		}
	}
}
