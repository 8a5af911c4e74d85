/*
 * Overrides Configure to assemble the components for one respin game. It first appends icon-info,
 * bonus-respin, bet-range and free-spin sound components. It then substitutes fifteen base types,
 * among them reel config, icon model and enumerator, state machine, the three spin animations,
 * action plan, balance, popups, bottom panel, anticipator and autospin, with game or respin
 * variants.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.Games.Game296;
using BRITEVEX.Machines.Slots.Games.Game296.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents296 : DefaultSlotComponents
	{
		public SlotComponents296(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(UpdateIconInfoComponent));
			// This appends the respin component; the balance, bottom panel and autospin
			// replacements further down use respin variants as well.
			Append(typeof(SoaringSpinsBonusRespinComponent));
			Append(typeof(RangeBetManagerConfigComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			Replace(typeof(ReelConfigComponent), typeof(LongIconReelConfigComponent));
			Replace(typeof(IconModelComponent), typeof(SoaringSpinsIconModelComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(SoaringSpinsIconEnumeratorComponent));
			Replace(typeof(GameStateMachineComponent), typeof(SoaringSpinsGameStateMachineComponent));
			// All three spin animation types are replaced together on consecutive lines, each by a
			// variant for this game.
			Replace(typeof(RegularSpinAnimationComponent), typeof(SoaringSpinsRegularSpinAnimationComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(SoaringSpinsFreeSpinAnimationComponent));
			Replace(typeof(BonusAnimationComponent), typeof(SoaringSpinsBonusAnimationComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(SoaringSpinsActionPlanBuilderComponent));
			Replace(typeof(BalanceComponent), typeof(SoaringSpinsRespinBalanceComponent));
			Replace(typeof(MegaWinPopupComponent), typeof(SoaringSpinsMegaWinPopupComponent));
			Replace(typeof(FiveInRowPopupComponent), typeof(SoaringSpinsFiveInRowPopupComponent));
			// Here the type replaced is DefaultBottomPanelComponent, unlike the game in this
			// document that replaces BottomPanelComponentBase.
			Replace(typeof(DefaultBottomPanelComponent), typeof(RespinBottomPanelComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(SoaringSpinsAnticipatorActivatorComponent));
			Replace(typeof(AutospinComponent), typeof(RespinAutospinComponent));
		}
	}
}
