/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using System.Collections.Generic;

    using Autofac;

    using BRITEVEX.Machines.Slots.Clear;
    using BRITEVEX.Machines.Slots.Common.Attributions;
    using BRITEVEX.Machines.Slots.Common.Providers;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.GamePlayBehaviors;
    using BRITEVEX.Machines.Slots.Components.GamePlayBehaviors.Webgl;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.Sounds;
    using BRITEVEX.Machines.Slots.Games.Game36;
    using BRITEVEX.Machines.Slots.Lines.Components.Dependencies;
    using BRITEVEX.Machines.Slots.Lines.Components.Decoors;
    using BRITEVEX.Machines.Slots.Lines.Components.Loadings;
    using BRITEVEX.Machines.Slots.Lines.Components.Lots;
    using BRITEVEX.Machines.Slots.Lines.Components.Misc;
    using BRITEVEX.Machines.Slots.Lines.Components.Paylines;
    using BRITEVEX.Machines.Slots.Lines.Components.WinText;

    using SyncServiceProvider;

    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    /*START_BODY*/

    internal class SlotComponents36 : DefaultSlotComponents
    {

        public SlotComponents36(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        protected override void Configure()
        {
            this.Append(typeof(LineButtonsWithSameValueOneComponent));
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
            this.Append(typeof(FreeSpinsRegularSoundWithStatesComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(RushForRichesWildActionPlanBuilderComponent));
            this.Replace(typeof(ReelSoundModelComponent), typeof(NSoundsReelSoundModelComponent));
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(ScatterBottomPanelComponent));
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            this.Append(typeof(RushForRichesScatterMinigameComponent));
        }
    }
}
