/*
 * Sets up game 319 around expanding wilds: the icon model, reel engine and wild activator are
 * swapped for expanding-wild versions, rendering, free-spin animation and action planning get
 * JadeEmpress variants, and anticipation uses the reference-anticipator activator. The
 * start-free-spins popup is replaced by an additional variant, and a free-spin bottom panel,
 * free-spin feature, state-driven free-spin sound and welcome sound are appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game319;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents319 : DefaultSlotComponents
    {
        protected override void Configure()
        {
            Replace(typeof(IconModelComponent), typeof(ExpandingWildsIconModelComponent));
            Replace(typeof(ReelEngineComponent), typeof(ExpandingWildsReelEngineComponent));
            Replace(typeof(WildActivatorComponent), typeof(ExpandingWildsActivatorComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(JadeEmpressIconRenderObjectComponent));
            Replace(typeof(FreespinAnimationComponent), typeof(JadeEmpressFreeSpinAnimationComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(JadeEmpressActionPlanBuilderComponent));
            // The name is fully qualified because ReferenceAnticipators is not among this file's
            // using directives.
            Replace(typeof(AnticipatorActivatorComponent), typeof(Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));

            // These four components are added to the set without replacing an existing one.
            Append(typeof(JadeEmpressFreeSpinBottomPanelComponent));
            Append(typeof(JadeEmpressFreeSpinFeatureComponent));
            Append(typeof(FreeSpinsSoundWithStatesComponent));
            Append(typeof(WelcomeSoundComponent));
        }

        public SlotComponents319(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }
    }
}
