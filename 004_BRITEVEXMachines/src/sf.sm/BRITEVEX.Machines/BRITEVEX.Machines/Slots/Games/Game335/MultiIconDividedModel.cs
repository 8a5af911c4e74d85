/*
 * An icon model that draws a chosen set of symbol ids with a separate object per reel instead of
 * one shared icon, so each reel can show its own text. The constructor finds per-reel static and
 * animated objects by name pattern and wraps each in a ReferenceModelSceneObject. Icon lookups for
 * the chosen ids return those wrappers, and sound lookups use the sound stored under
 * FastCashIconId. Other ids fall through to the base model.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using NewMinigameEngine.Reel;
using NewMinigameEngine.MachineComponents;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
    public class MultiIconDividedModel : DefaultIconModel
    {
        private readonly int[] _iconIndexArr;
        private readonly ReferenceModelSceneObject[] _iconsStatic;
        private readonly ReferenceModelSceneObject[] _iconsAnimated;

        public MultiIconDividedModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention,
            FastString animationName, int[] iconIndexArr, string iconStaticPattern, string iconAnimPattern, int reelsCount)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            _iconIndexArr = iconIndexArr;
            _iconsStatic = new ReferenceModelSceneObject[reelsCount];
            _iconsAnimated = new ReferenceModelSceneObject[reelsCount];
            CreateIcons(icons, iconStaticPattern, reelsCount, _iconsStatic);
            CreateIcons(icons, iconAnimPattern, reelsCount, _iconsAnimated);
            for (int i = 0; i < reelsCount; ++i)
                CollectActions(_iconsAnimated[i], animationName);
        }

        /// <summary>
        /// Each icon found is moved under a new wrapper that is added to its old parent, so the
        /// wrapper takes the icon's place in the scene. A name that is not found leaves that array
        /// slot null.
        /// </summary>
        private void CreateIcons(SceneObject icons, string iconPattern, int reelsCount, 
            ReferenceModelSceneObject[] iconArr)
        {
            for (int i = 0; i < reelsCount; ++i)
            {
                SceneObject icon = icons.FindById<SceneObject>(string.Format(iconPattern, i));
                if (icon != null)
                {
                    ReferenceModelSceneObject replacer = new ReferenceModelSceneObject(icon.Game, null);
                    SceneObject parent = icon.SceneParent;
                    parent.RemoveChild(icon);
                    replacer.AddChild(icon);
                    parent.AddChild(replacer);
                    iconArr[i] = replacer;
                }
            }
        }

        /// <summary>
        /// Chosen ids get that reel's own wrapper, static or animated according to the flag;
        /// reelIndex must be below reelsCount.
        /// </summary>
        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            bool found = FastCashCommon.DoArrayContainsSymbolWithIndex(_iconIndexArr, iconIndex);
            if (found && !animated)
                return _iconsStatic[reelIndex];
            else if (found && animated)
                return _iconsAnimated[reelIndex];
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        /// <summary>
        /// Every chosen id shares the sound stored under FastCashIconId; a missing entry returns
        /// null.
        /// </summary>
        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            BaseSoundSceneObject result;
            bool found = FastCashCommon.DoArrayContainsSymbolWithIndex(_iconIndexArr, iconIndex);
            if (found)
                Sounds.TryGetValue(FastCashCommon.FastCashIconId, out result);
            else
                Sounds.TryGetValue(iconIndex, out result);
            return result;
        }
    }
}
