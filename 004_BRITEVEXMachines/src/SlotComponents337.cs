/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Game337;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    /*START_BODY*/

    internal class SlotComponents337 : DefaultSlotComponents
    {

        /// <summary>
        /// Receives the ComponentFactory as serviceLocator and only hands it to the base
        /// constructor.
        /// </summary>
        public SlotComponents337(ComponentFactory serviceLocator) : 
                base(serviceLocator)
        {
        }
        /// <summary>
        /// Appends six components, then replaces nine default types, two of them through the
        /// generic Replace with a settings lambda.
        /// </summary>
        protected override void Configure() 
        {
            this.Append(typeof(CustomPopupRootComponent));
            this.Append(typeof(WelcomeSoundComponent));
            // Three DogShow features are appended: a scatter minigame, a random wild and a wild
            // reel.
            this.Append(typeof(DogShowScatterMinigameComponent));
            this.Append(typeof(DogShowRandomWildComponent));
            this.Append(typeof(DogShowWildReelComponent));
            this.Append(typeof(FreeSpinsLowSoundComponent));
            // Both lambdas set IconIndex to 1, so the action plan builder and the icon model are
            // configured with the same icon index.
            this.Replace<ActionPlanBuilderComponent, DogShowActionPlanBuilderComponent>(
                               (c) =>
                                {
                                    c.IconIndex = 1;
                                });
            this.Replace<IconModelComponent, DogShowSymbolIconModelComponent>(
                               (c) =>
                                {
                                    c.IconIndex = 1;
                                    // A single IconPattern with a {0} placeholder is given,
                                    // together with five reels.
                                    c.IconPattern = "bonus_{0}";
                                    c.ReelsCount = 5;
                                });
            this.Replace(typeof(IconRenderObjectComponent), typeof(DogShowIconRenderObjectComponent));
            // The reel config and SymbolsIconNInRowPopupComponent are shared symbol types, while
            // the enumeration and rendering of icons use DogShow types.
            this.Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
            this.Replace(typeof(IconEnumeratorComponent), typeof(DogShowIconEnumeratorComponent));
            this.Replace(typeof(FiveInRowPopupComponent), typeof(SymbolsIconNInRowPopupComponent));
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(ScatterBottomPanelComponent));
            // Both free-spin popups, start and end, become DogShow types, and the bottom panel
            // above becomes ScatterBottomPanelComponent.
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(DogShowAdditionalStartFreespinPopupComponent));
            this.Replace(typeof(EndFreespinPopupComponent), typeof(DogShowEndFreespinPopupComponent));
        }
    }
}
