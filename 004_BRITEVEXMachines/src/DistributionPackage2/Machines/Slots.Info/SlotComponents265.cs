/*
 * Builds the component setup for slot 265 almost entirely through Replace. It makes nine Replace
 * calls that pair shared types, imported from the Components, Animations, Composite and
 * PopupsComponents namespaces, with LovePanda or other substitutes. It makes no Remove call and
 * appends only the regular free-spin sound.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game265;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents265 : DefaultSlotComponents
    {
        public SlotComponents265(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace(typeof(IconModelComponent), typeof (LovePandaIconModelComponent));

            Replace(typeof(AnticipatorActivatorComponent), typeof(SeparateAnticipationIconActivatorComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof (LovePandaActionPlanBuilderComponent));

            Replace(typeof(StartBonusGameComponent), typeof (LovePandaStartBonusGameComponent));
            Replace(typeof(GameStateMachineComponent), typeof(LovePandaGameStateMachineComponent));

            // Slots 10, 12, 26, 33, 269 and 313 remove DefaultStartFreespinPopupComponent; this
            // slot instead passes it to Replace with AdditionalStartFreespinPopupComponent.
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));

            Replace(typeof(FreespinAnimationComponent), typeof(LovePandaFreeSpinAnimationComponent));

            // Only this slot passes a type from Components.Composite, the end-bonus event handler,
            // to Replace.
            Replace(typeof(EndBonusCompositeEventHandler), typeof(LovePandaEndBonusEventHandler));

            Replace(typeof (BalanceComponent), typeof (LovePandaBalanceComponent));

            // single sound for freeSpins
            Append(typeof(FreeSpinsRegularSoundComponent));
        }
    }
}
