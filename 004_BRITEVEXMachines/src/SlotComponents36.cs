/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using System.Collections.Generic;

    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.Sounds;
    using BRITEVEX.Machines.Slots.Games.Game36;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    /*START_BODY*/

    internal class SlotComponents36 : DefaultSlotComponents
    {

        /// <summary>
        /// Only forwards the ComponentFactory to the base set.
        /// </summary>
        public SlotComponents36(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        /// <summary>
        /// Appends three components, replaces four default types and removes one, with no settings
        /// lambdas.
        /// </summary>
        protected override void Configure()
        {
            this.Append(typeof(LineButtonsWithSameValueOneComponent));
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
            this.Append(typeof(FreeSpinsRegularSoundWithStatesComponent));
            // The action plan builder becomes a RushForRiches wild variant, while the icon model
            // stays the shared DividedIconModelComponent.
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(RushForRichesWildActionPlanBuilderComponent));
            // Reel sounds switch to NSoundsReelSoundModelComponent.
            this.Replace(typeof(ReelSoundModelComponent), typeof(NSoundsReelSoundModelComponent));
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(ScatterBottomPanelComponent));
            // The default start-freespin popup is removed, and the RushForRiches scatter minigame
            // appended after it is the last call.
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            this.Append(typeof(RushForRichesScatterMinigameComponent));
        }
    }
}
