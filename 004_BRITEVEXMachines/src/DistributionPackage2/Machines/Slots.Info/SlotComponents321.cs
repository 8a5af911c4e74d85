/*
 * Builds the component setup for slot 321. It makes five Append calls, one of which sits among the
 * Replace calls, and eight Replace calls. Those calls pair shared types with RegularWild,
 * AllStarsChristmas long-icon, emotions and start-freespin substitutes, and adjust the free-spin
 * and regular-spin animations.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game321;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents321 : DefaultSlotComponents
    {
        public SlotComponents321(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(FreeSpinsSoundWithStatesComponent));
            Append(typeof(UpdateIconInfoComponent));
            Append(typeof(WelcomeSoundComponent));
            Append(typeof(AllStarsChristmasEndBonusGameComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            // The long-icon enumerator, the long-icon model and LongIconReelConfigComponent in the
            // next two calls are all replaced together for this slot.
            Replace(typeof(IconEnumeratorComponent), typeof(AllStarsChristmasLongIconEnumeratorComponent));
            Replace(typeof(IconModelComponent), typeof(AllStarsChristmasLongIconModelComponent));
            Replace(typeof(ReelConfigComponent), typeof(LongIconReelConfigComponent));
            // EmotionsGameComponent is passed to Replace only in this slot.
            Replace(typeof(EmotionsGameComponent), typeof(SeparateEmotionsGameComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            // This Append sits between Replace calls, unlike most slots here, which group their
            // Append calls together.
            Append(typeof(AllStarsChristmasSnowballAnimationComponent));
            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(AllStarsChristmasFreespinAnimationComponent));
            Replace(typeof(Components.Animations.RegularSpinAnimationComponent), typeof(AllStarsChristmasRegularSpinAnimationComponent));
        }
    }
}
