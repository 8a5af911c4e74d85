/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Actions;
    using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Game339;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    /*START_BODY*/

    internal class SlotComponents339 : DefaultSlotComponents
    {

        /// <summary>
        /// Forwards the ComponentFactory to DefaultSlotComponents; nothing else happens here.
        /// </summary>
        public SlotComponents339(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        /// <summary>
        /// Appends ten components and replaces twelve default types. Three calls pass a settings
        /// lambda, two of them Replace and one Append, and nothing is removed.
        /// </summary>
        protected override void Configure()
        {
            // A RiverBoat popup root is appended first, ahead of the other appends.
            this.Append(typeof(RiverBoatPopupRootComponent));
            this.Append(typeof(SkipAnimationComponent));
            this.Append(typeof(WelcomeSoundComponent));
            this.Append(typeof(FreeSpinsLowSoundComponent));
            this.Replace(typeof(IconModelComponent), typeof(RiverIconModelComponent));
            // The reel config and SymbolsIconNInRowPopupComponent are the shared symbol types, as
            // in the other symbol-based sets here.
            this.Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
            this.Replace(typeof(IconEnumeratorComponent), typeof(RiverIconEnumeratorComponent));
            this.Replace(typeof(IconRenderObjectComponent), typeof(RiverIconRenderObjectComponent));
            // Both the static and the animated icon render objects become River types.
            this.Replace(typeof(AnimIconRenderObjectComponent), typeof(RiverAnimIconRenderObjectComponent));
            this.Replace(typeof(FiveInRowPopupComponent), typeof(SymbolsIconNInRowPopupComponent));
            this.Replace<ActionPlanBuilderComponent, RiverActionPlanBuilderComponent>(
                (c) =>
                {
                    // BlinkIconIndexes is a new array of four indexes, 0, 1, 14 and 15, handed to
                    // the river action plan builder.
                    c.BlinkIconIndexes = new int[] { 0, 1, 14, 15 };
                });
            this.Replace<AnticipatorActivatorComponent, ReferenceAnticipatorsActivatorComponent>(
                (c) =>
                {
                    // A new AllAnticipatorsOptimizer instance is set as the Optimizer of the
                    // reference-anticipators activator.
                    c.Optimizer = new AllAnticipatorsOptimizer();
                });
            // The feature switcher is appended with NoFeatureId set to 0, and the wheel, random
            // wild, random multiplier, scatter minigame and scatter pay components follow it.
            this.Append<RiverFeatureSwitcherComponent>(
                (c) =>
                {
                    c.NoFeatureId = 0;
                });
            this.Append(typeof(WheelOfFeaturesComponent));
            this.Append(typeof(RiverRandomWildComponent));
            this.Append(typeof(RiverBoatRandomMultiplierComponent));
            this.Append(typeof(RiverBoatScatterMinigameComponent));
            this.Append(typeof(RiverBoatScatterPayComponent));
            // The bottom panel, both free-spin popups and the free-spin background all end up as
            // RiverBoat types.
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(RiverBoatScatterBottomPanelComponent));
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(RiverBoatStartFreespinPopupComponent));
            this.Replace(typeof(EndFreespinPopupComponent), typeof(RiverBoatEndFreespinsPopupComponent));
            this.Replace(typeof(FreeSpinsBackgroundComponent), typeof(RiverBoatFreeSpinsBackgroundComponent));
        }
    }
}
