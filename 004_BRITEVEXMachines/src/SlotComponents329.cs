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
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Game329;
    using BRITEVEX.Machines.Slots.Lines.Components.Dependencies;
    using BRITEVEX.Machines.Slots.Lines.Components.Decoors;
    using BRITEVEX.Machines.Slots.Lines.Components.Loadings;
    using BRITEVEX.Machines.Slots.Lines.Components.Lots;
    using BRITEVEX.Machines.Slots.Lines.Components.Misc;
    using BRITEVEX.Machines.Slots.Lines.Components.Paylines;
    using BRITEVEX.Machines.Slots.Lines.Components.WinText;

    using SyncServiceProvider;

    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.Animations;
    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.Common;
    /*START_BODY*/

    internal class SlotComponents329 : DefaultSlotComponents
    {

        public SlotComponents329(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        protected override void Configure()
        {
            this.Append(typeof(SilverLionFreeSpinsSoundComponent));
            this.Append(typeof(SilverLionScatterComponent));
            this.Append(typeof(WelcomeSoundComponent));
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
            this.Replace(typeof(IconEnumeratorComponent), typeof(SilverLionIconEnumeratorComponent));
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(FixedLinesWithMaxBetBottomPanelComponent));
            this.Replace(typeof(IconRenderObjectComponent), typeof(SilverLionIconRenderObjectComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(SilverLionActionPlanBuilderComponent));
            this.Replace(typeof(FreespinAnimationComponent), typeof(SilverLionFreeSpinAnimationComponent));
            this.Replace(typeof(RegularSpinAnimationComponent), typeof(SilverLionRegularSpinAnimationComponent));
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(ReferenceAnticipatorsActivatorComponent));
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            this.Remove(typeof(FiveInRowPopupComponent));
        }
    }
}
