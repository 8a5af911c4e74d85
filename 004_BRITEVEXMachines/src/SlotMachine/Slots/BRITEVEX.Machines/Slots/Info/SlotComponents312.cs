/*
 * Overrides Configure for one game by substituting thirteen base types. These cover the free-spin
 * start popup, reel config, icon enumerator and model, action plan builder, state machine, bottom
 * panel, in-row popup, both spin animations, reel engine, reel sound model and line model. A
 * tooltip and a free-spin sound component are appended afterwards.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game312;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents312 : DefaultSlotComponents
	{
		public SlotComponents312(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			// Reel config is replaced by a symbol-based variant here, while two other games in
			// this document use LongIconReelConfigComponent.
			Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(GiantWolfIconEnumeratorComponent));
			Replace(typeof(IconModelComponent), typeof(GiantWolfIconModelComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(GiantWolfActionPlanBuilderComponent));
			Replace(typeof(GameStateMachineComponent), typeof(GiantWolfGameStateMachineComponent));
			Replace(typeof(DefaultBottomPanelComponent), typeof(GiantWolfBottomPanelComponent));
			Replace(typeof(FiveInRowPopupComponent), typeof(GiantWolfFiveInRowPopupComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(GiantWolfFreeSpinAnimationComponent));
			Replace(typeof(RegularSpinAnimationComponent), typeof(GiantWolfRegularSpinAnimationComponent));
			Replace(typeof(ReelEngineComponent), typeof(GiantWolfReelEngineComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(GiantWolfReelSoundModelComponent));
			Replace(typeof(LineModelComponent), typeof(GiantWolfLineModelComponent));
			// The two Append calls follow all thirteen replacements and add the tooltip and sound
			// components alongside the substituted set.
			Append(typeof(GiantWolfTooltipComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
		}
	}
}
