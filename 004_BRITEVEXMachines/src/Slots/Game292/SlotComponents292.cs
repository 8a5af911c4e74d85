/*
 * Configures game 292 to run on the free-fall slot variant. The reel engine, emotions, balance,
 * state machine, spin and free-spin animations and mega win popup are replaced with free-fall or
 * recovery versions, and a skip bottom panel is used. Multiplier, start-game requestor, free-spin
 * sound and respin recovery components are appended, and the five-in-a-row popup is removed.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game292;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents292 : DefaultSlotComponents
	{
        public SlotComponents292(ComponentFactory serviceLocator) : base (serviceLocator)
        {
        }
		protected override void Configure()
		{
            Replace(typeof(ActionPlanBuilderComponent), typeof(JosephineActionPlanBuilderComponent));
		    Replace(typeof (DefaultStartFreespinPopupComponent), typeof (AdditionalStartFreespinPopupComponent));
            Replace(typeof(ReelEngineComponent), typeof(FreeFallReelEngineComponent));
            Replace(typeof(EmotionsGameComponent), typeof(FreeFallEmotionsComponent));

            Replace(typeof(BottomPanelComponentBase), typeof(SkipBottomPanelComponent));
			Append(typeof(JosephineMultiplierComponent));
			Append(typeof(StartGameRequestorComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			Append(typeof(RespinRecoveryComponent));
            Remove(typeof(FiveInRowPopupComponent));
            
            // This call targets the type put in by the Replace of
            // DefaultStartFreespinPopupComponent above, so it relies on that line running first.
            // The start popup ends up as StartFreeSpinsPopupComponent.
            Replace(typeof(AdditionalStartFreespinPopupComponent), typeof(StartFreeSpinsPopupComponent));
            Replace(typeof(IconModelComponent), typeof(JosephineIconModelComponent));
            // Both namespaces are imported and share the simple name BalanceComponent. The
            // Components. and FreeFallSlot.Components. prefixes pick the default to replace and
            // the free-fall version that replaces it. The two animation replacements below work
            // the same way.
            Replace(typeof(Components.BalanceComponent), typeof(FreeFallSlot.Components.BalanceComponent));
            Replace(typeof(Components.GameStateMachineComponent), typeof(GameStateMachineWithRecoveryComponent));
            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(FreeFallSlot.Components.Animations.FreespinAnimationComponent));
            Replace(typeof(Components.Animations.RegularSpinAnimationComponent), typeof(FreeFallSlot.Components.Animations.RegularSpinAnimationComponent));
			Replace(typeof(MegaWinPopupComponent), typeof(FreeFallMegaWinPopupComponent));
		}
	}
}
