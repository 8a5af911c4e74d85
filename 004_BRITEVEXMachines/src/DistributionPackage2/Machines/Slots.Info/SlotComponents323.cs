/*
 * Builds the component setup for slot 323. It starts with one AppendAs call, then appends a
 * draw-order type, and makes nine Replace calls with DividedIcon, ReferenceAnticipators and
 * CelticShores substitutes. It closes by appending two wild types and the welcome sound.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game323;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents323 : DefaultSlotComponents
    {
        public SlotComponents323(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // Unlike Append, AppendAs takes a second type. That second argument is
            // FreeSpinsSoundWithStatesComponent, which slots 321, 324 and 327 pass to Append
            // directly.
            AppendAs(typeof (FreeSpinsLowSoundComponent), typeof (FreeSpinsSoundWithStatesComponent));
            Append(typeof (CelticShoresIconsDrawOrderComponent));
            Replace(typeof(IconModelComponent), typeof (DividedIconModelComponent));
            // Components.ReferenceAnticipators resolves through the enclosing namespace
            // BRITEVEX.Machines.Slots, since no using directive imports it.
            Replace(typeof (AnticipatorActivatorComponent), typeof (Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof (CelticShoresActionPlanBuilderComponent));
            Replace(typeof (IconEnumeratorComponent), typeof (CelticShoresIconEnumaratorComponent));
            // This slot uses AdditionalLowSoundFreeSpinsPopupComponent rather than
            // AdditionalStartFreespinPopupComponent, matching the low-sound type at the top.
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalLowSoundFreeSpinsPopupComponent));
            Replace(typeof (ReelConfigComponent), typeof (CelticShoresReelConfigComponent));
            Replace(typeof (Components.Animations.RegularSpinAnimationComponent), typeof (CelticShoresRegularSpinAnimationComponent));
            Replace(typeof (Components.Animations.FreespinAnimationComponent), typeof (CelticShoresFreeSpinAnimationComponent));
            Replace(typeof (DefaultBottomPanelComponent), typeof (CelticShoresBottomPanelComponent));
            Append(typeof(CelticShoresWildsChangesComponent));
            Append(typeof (WelcomeSoundComponent));
            Append(typeof (CelticShoresWildsCorrectedComponent));
        }
    }
}
