/*
 * Sets up game 288 by adjusting the default slot component list. Three components are appended,
 * and six default components are swapped for Tiger, additional-popup, line model and max-bet
 * bottom panel variants.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game288;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents288 : DefaultSlotComponents
	{
		public SlotComponents288(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			Append(typeof(StartSlotPopupComponent));
            Append(typeof(FreeSpinsInfiniteSoundComponent));
		    Append(typeof(NoWinLinesTooltipComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(TigerIconRenderObjectComponent));
		    Replace(typeof(AnimIconRenderObjectComponent), typeof(TigerAnimIconRenderObjectComponent));
		    // Each game picks its action plan builder by replacing ActionPlanBuilderComponent with
		    // a subclass. The builder subclasses that are shown assign
		    // GameEnvironment.ActionPlanBuilder in OnInitialize.
		    Replace(typeof(ActionPlanBuilderComponent), typeof(TigerActionPlanBuilderComponent));
		    Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof(LineModelComponent), typeof(TigerLineModelComponent));
		    Replace(typeof(DefaultBottomPanelComponent), typeof(CustomMaxBetTooltipMultiplierBottomPanelComponent));
		}
	}
}
