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
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Game21;
    using BRITEVEX.Machines.Slots.Lines.Components.Dependencies;
    using BRITEVEX.Machines.Slots.Lines.Components.Decoors;
    using BRITEVEX.Machines.Slots.Lines.Components.Loadings;
    using BRITEVEX.Machines.Slots.Lines.Components.Lots;
    using BRITEVEX.Machines.Slots.Lines.Components.Misc;
    using BRITEVEX.Machines.Slots.Lines.Components.Paylines;
    using BRITEVEX.Machines.Slots.Lines.Components.WinText;

    using SyncServiceProvider;

    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;

    internal class SlotComponents21 : DefaultSlotComponents
    {

        public SlotComponents21(ComponentFactory controllerContext) : 
                base(controllerContext)
        {
        }
        protected override void Configure() 
        {
            this.Append(typeof(LineButtonsComponent));
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            this.Remove(typeof(AnticipatorActivatorComponent));
            this.Append(typeof(FreeSpinsRegularSoundComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
        }
    }
}
