/*
 * Configures game 295. It appends a free-spin sound with states and a range bet manager config,
 * swaps in the additional free-spin start popup and a Lady Bug free-spin animation, and uses the
 * plain RegularWild action plan builder.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game295;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents295 : DefaultSlotComponents
	{
		public SlotComponents295(ComponentFactory serviceLocator) : base(serviceLocator)
		{
		}

		protected override void Configure()
		{
            Append(typeof(FreeSpinsSoundWithStatesComponent));
            Append(typeof(RangeBetManagerConfigComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(LadyBugFreespinAnimationComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
		}
	}
}
