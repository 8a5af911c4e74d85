/*
 * Builds the component setup for slot 327. It appends five types: a scatter type, the free-spin
 * sound with states, the welcome sound and two MoonlightMonsters animations. It then makes nine
 * Replace calls for the enumerator, render object, reel config, icon model, start-freespin popup
 * and four animation types.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game327;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents327 : DefaultSlotComponents
    {
        public SlotComponents327(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof (MoonlightMonstersScatterComponent));
            Append(typeof (FreeSpinsSoundWithStatesComponent));
            Append(typeof (WelcomeSoundComponent));
            Append(typeof (MoonlightMonstersDraculaAnimationComponent));
            Append(typeof (MoonlightMonstersFrancAnimationComponent));
            Replace(typeof (IconEnumeratorComponent), typeof (MoonlightMonstersIconEnumeratorComponent));
            Replace(typeof (IconRenderObjectComponent), typeof (MoonlightMonstersIconRenderComponent));
            // SymbolReelConfigComponent is also the reel config chosen by slot 326.
            Replace(typeof (ReelConfigComponent), typeof (SymbolReelConfigComponent));
            Replace(typeof (IconModelComponent), typeof (MoonlightMonstersIconModelComponent));
            Replace(typeof (DefaultStartFreespinPopupComponent),typeof (AdditionalStartFreespinPopupComponent));
            // The bare second names resolve through the using directives, such as
            // Components.Actions.Animations, to types that share a simple name with the qualified
            // Components.Animations types. The same holds for the bonus and scatter calls below,
            // so the qualifier on the first argument must stay.
            Replace(typeof (Components.Animations.RegularSpinAnimationComponent), typeof (RegularSpinAnimationComponent));
            Replace(typeof (Components.Animations.FreespinAnimationComponent), typeof (MoonlightMonstersFreeSpinAnimationComponent));
            Replace(typeof (Components.Animations.BonusAnimationComponent), typeof (BonusAnimationComponent));
            Replace(typeof (Components.Animations.ScatterAnimationComponent), typeof (ScatterAnimationComponent));
        }
    }
}
