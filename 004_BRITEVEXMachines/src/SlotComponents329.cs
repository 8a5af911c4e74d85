/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using System.Collections.Generic;

    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Game329;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.Animations;
    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
    /*START_BODY*/

    internal class SlotComponents329 : DefaultSlotComponents
    {

        /// <summary>
        /// Passes the ComponentFactory to DefaultSlotComponents and does nothing else.
        /// </summary>
        public SlotComponents329(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        /// <summary>
        /// Appends three components and replaces eight default types, five of them with
        /// SilverLion-prefixed ones. It also removes two defaults with no substitute.
        /// </summary>
        protected override void Configure()
        {
            this.Append(typeof(SilverLionFreeSpinsSoundComponent));
            this.Append(typeof(SilverLionScatterComponent));
            this.Append(typeof(WelcomeSoundComponent));
            // The icon model uses the shared DividedIconModelComponent, not a SilverLion type,
            // with no configuration lambda.
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
            this.Replace(typeof(IconEnumeratorComponent), typeof(SilverLionIconEnumeratorComponent));
            // The bottom panel becomes FixedLinesWithMaxBetBottomPanelComponent.
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(FixedLinesWithMaxBetBottomPanelComponent));
            this.Replace(typeof(IconRenderObjectComponent), typeof(SilverLionIconRenderObjectComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(SilverLionActionPlanBuilderComponent));
            this.Replace(typeof(FreespinAnimationComponent), typeof(SilverLionFreeSpinAnimationComponent));
            this.Replace(typeof(RegularSpinAnimationComponent), typeof(SilverLionRegularSpinAnimationComponent));
            // Anticipator activation switches to the reference-anticipators type.
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(ReferenceAnticipatorsActivatorComponent));
            // DefaultStartFreespinPopupComponent and FiveInRowPopupComponent are both dropped, and
            // no later call in this method adds anything back for them.
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            this.Remove(typeof(FiveInRowPopupComponent));
        }
    }
}
