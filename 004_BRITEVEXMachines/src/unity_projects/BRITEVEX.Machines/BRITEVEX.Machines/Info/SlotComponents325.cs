/*
 * Adjusts the default slot component set into a free-fall slot. The reel engine, emotions,
 * balance, state machine, free-spin and regular-spin animations, and mega-win popup are all
 * replaced with free-fall or recovery versions. Dragon lore components supply the respin recovery,
 * the action plan builder and the icon model. It adds state-aware free-spin sounds, a start-game
 * requestor and a welcome sound, uses the skip bottom panel, and removes the five-in-row popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.Slots.Games.Game325;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents325 : DefaultSlotComponents
	{
		public SlotComponents325(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof (DragonLoreRespinRecoveryComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			Append(typeof(StartGameRequestorComponent));
			Append(typeof(WelcomeSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(DragonLoreActionPlanBuilderComponent));
			Replace(typeof(ReelEngineComponent), typeof(FreeFallReelEngineComponent));
			Replace(typeof(EmotionsGameComponent), typeof(FreeFallEmotionsComponent));
			Replace(typeof(BottomPanelComponentBase), typeof(SkipBottomPanelComponent));
			Replace(typeof(IconModelComponent), typeof(DragonLoreIconModelComponent));
			// Both the default and the free-fall component namespaces are imported. The qualified
			// names therefore keep the same-named BalanceComponent and animation types apart; here
			// the unqualified FreespinAnimationComponent is the default one.
			Replace(typeof(Components.BalanceComponent), typeof(Slots.FreeFallSlot.Components.BalanceComponent));
			Replace(typeof(Components.GameStateMachineComponent), typeof(GameStateMachineWithRecoveryComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(Slots.FreeFallSlot.Components.Animations.FreespinAnimationComponent));
			Replace(typeof(RegularSpinAnimationComponent), typeof(Slots.FreeFallSlot.Components.Animations.RegularSpinAnimationComponent));
			Replace(typeof(MegaWinPopupComponent), typeof(FreeFallMegaWinPopupComponent));			
			Remove(typeof(FiveInRowPopupComponent));
		}
	}
}
