/*
 * Substitutes one animated icon. An animated request at reel index 2 and icon index 1 returns a
 * wrapper created once in the constructor. Every other request, animated or not, falls through to
 * the base model.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaIconModel : SeparateAnticipationIconModel
    {
        private const string SpecialAnimatedScatterPatter = "anim_{0}_{1}";
        private readonly ReferenceModelSceneObject _specialAnimatedScatter;

        public LovePandaIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, 
            FastString animationName, int reelsCount, int[] anticipationIconIndex) 
            :
                base(icons, soundsScene, nameConvention, animationName, reelsCount, anticipationIconIndex)
        {
            // The pattern formatted with 1 and 2 gives anim_1_2, the object looked up in icons and
            // wrapped with this model's animation name.
            var animationObjectName = string.Format(SpecialAnimatedScatterPatter, 1, 2);
            _specialAnimatedScatter = CreateWrap(icons, animationObjectName, animationName);
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Non-animated requests for the same position still get the base icon.
            if (animated && reelIndex == 2 && iconIndex == 1)
            {
                return _specialAnimatedScatter;
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
