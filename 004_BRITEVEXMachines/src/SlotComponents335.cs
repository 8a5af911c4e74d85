/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Games.Game335;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    /*START_BODY*/

    internal class SlotComponents335 : DefaultSlotComponents
    {

        public SlotComponents335(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        /// <summary>
        /// Appends three components, replaces seven default types and removes none.
        /// </summary>
        protected override void Configure()
        {
            this.Append(typeof(StartSlotPopupComponent));
            this.Append(typeof(FreeSpinsPlayedOnPopupsSoundComponent));
            // The generic Replace takes a lambda that configures MultiIconDividedModelComponent
            // with the icon ids from FastCashCommon.FastCashIconIds, static and animated name
            // patterns, and a reel count of 5.
            this.Replace<IconModelComponent, MultiIconDividedModelComponent>(
                (c) =>
                {
                    c.IconIndex = FastCashCommon.FastCashIconIds;
                    // The two patterns differ only by the _anim segment before the {0}
                    // placeholder.
                    c.IconStaticPattern = "bonus_{0}";
                    c.IconAnimPattern = "bonus_anim_{0}";
                    c.ReelsCount = 5;
                });
            // Anticipator activation uses the reference-anticipators type.
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(ReferenceAnticipatorsActivatorComponent));
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(CashCowsStartFreeSpinPopupComponent));
            this.Replace(typeof(IconRenderObjectComponent), typeof(FastCashIconRenderObjectComponent));
            // Both the static and the animated icon render objects are swapped for FastCash types.
            this.Replace(typeof(AnimIconRenderObjectComponent), typeof(FastCashAnimIconRenderObjectComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(FastCashActionPlanBuilderComponent));
            // FastCashComponent is appended between replacements rather than grouped with the
            // earlier appends; only the call order differs.
            this.Append(typeof(FastCashComponent));
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(FastCashBottomPanelComponent));
        }
    }
}
