/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Composite;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Game332;
    using BRITEVEX.Machines.Slots.Games.Game332.FreeSpinBottomPanel;
    using BRITEVEX.Machines.Slots.Games.Game332.FreeSpins;
    using BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels;
    using BRITEVEX.Machines.Slots.Games.Game332.ScatterMinigames;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.Animations;
    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    /*START_BODY*/

    internal class SlotComponents332 : DefaultSlotComponents
    {

        /// <summary>
        /// Forwards the ComponentFactory to the base set; all edits happen in Configure.
        /// </summary>
        public SlotComponents332(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        /// <summary>
        /// Appends ten components, seven of them PeterPan-prefixed, and replaces seventeen default
        /// types, fourteen of them with PeterPan types. Nothing is removed.
        /// </summary>
        protected override void Configure()
        {
            // FreeSpinsLowSoundOnWinComponent is the one appended type that is neither
            // PeterPan-prefixed nor placed between VANILLA marker comments.
            this.Append(typeof(FreeSpinsLowSoundOnWinComponent));
            this.Append(typeof(PeterPanFreeSpinBottomPanelComponent));
            this.Append(typeof(PeterPanFreeSpinMermaidFeatureComponent));
            this.Append(typeof(PeterPanProgressPanelComponent));
            this.Append(typeof(PeterPanScatterMinigameComponent));
            this.Append(typeof(PeterPanStickyWildComponent));
            this.Append(typeof(PeterPanTinkerbellWildsAnimationComponent));
            // The next two appends sit between VANILLA marker comments, but the markers are only
            // comments and do not change how these plain Append calls run.
            this.Append(typeof(PeterPanTooltipComponent));
            /*<VANILLA>*/
            this.Append(typeof(RangeBetManagerConfigComponent));
            /*</VANILLA>*/
            /*<VANILLA>*/
            this.Append(typeof(WelcomeSoundComponent));
            /*</VANILLA>*/
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(PeterPanActionPlanBuilderComponent));
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(ReferenceAnticipatorsActivatorComponent));
            this.Replace(typeof(BonusAnimationComponent), typeof(PeterPanBonusAnimationComponent));
            this.Replace(typeof(FreespinAnimationComponent), typeof(PeterPanFreeSpinAnimationComponent));
            this.Replace(typeof(RegularSpinAnimationComponent), typeof(PeterPanRegularSpinAnimationComponent));
            this.Replace(typeof(ScatterAnimationComponent), typeof(PeterPanScatterAnimationComponent));
            // The default bottom panel is replaced by a progress-panel-skip variant, alongside the
            // PeterPanProgressPanelComponent appended above.
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(PeterPanProgressPanelSkipBottomPanelComponent));
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(PeterPanStartFreespinPopupComponent));
            // EndBonusCompositeEventHandler, an event handler rather than a component, is replaced
            // by PeterPanEndBonusEventHandler through the same Replace call.
            this.Replace(typeof(EndBonusCompositeEventHandler), typeof(PeterPanEndBonusEventHandler));
            this.Replace(typeof(EndFreespinPopupComponent), typeof(PeterPanEndFreespinPopupComponent));
            // SymbolsIconNInRowPopupComponent stands in for FiveInRowPopupComponent. It is one of
            // the three non-PeterPan replacements, together with the anticipator activator and the
            // reel config.
            this.Replace(typeof(FiveInRowPopupComponent), typeof(SymbolsIconNInRowPopupComponent));
            // Even the game state machine component is swapped for a PeterPan type.
            this.Replace(typeof(GameStateMachineComponent), typeof(PeterPanGameStateMachineComponent));
            // Icon enumeration, the icon model and the icon render object are all PeterPan types,
            // while the reel config uses the shared SymbolReelConfigComponent.
            this.Replace(typeof(IconEnumeratorComponent), typeof(PeterPanSymbolIconEnumeratorComponent));
            this.Replace(typeof(IconModelComponent), typeof(PeterPanSymbolIconModelComponent));
            this.Replace(typeof(IconRenderObjectComponent), typeof(PeterPanIconRenderObjectComponent));
            this.Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
            this.Replace(typeof(ReelSoundModelComponent), typeof(PeterPanReelSoundModelComponent));
        }
    }
}
