/*
 * Swaps in wrapped scene objects for some icon indices when the reel model asks for a static icon.
 * The first constructor wraps each found scatter_N object and each free-spins day-and-night icon
 * in a ReferenceModelSceneObject that takes its old place in the scene tree. GetIconInternal
 * returns these wrappers for scatter indices and, in free-spins mode, for day-and-night indices.
 * Index 13 is mapped per reel to a wild index from a fixed table, and all other indices fall back
 * to the base model.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverSymbolIconDividedModel : SymbolIconModel
    {
        private readonly Dictionary<int, ReferenceModelSceneObject> _scatterIcons;
        private readonly Dictionary<int, ReferenceModelSceneObject> _dayAndNightIcons;

        /// <summary>
        /// Holds one wild index per reel, looked up by reel index for icon 13. For example, reel 2
        /// maps to 10.
        /// </summary>
        private readonly int[] _replacingWildIcon = new int[] {8, 9, 10, 11, 12};

        /// <summary>
        /// Chains to the other constructor with an icons count of 40 before it builds the wrappers.
        /// </summary>
        public RiverSymbolIconDividedModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention, IList<Symbol> superSymbols, params FastString[] animationNames)
            : this(iconsScene, soundsScene, 40, nameConvention, superSymbols, animationNames)
        {
            _scatterIcons = new Dictionary<int, ReferenceModelSceneObject>(5);
            _dayAndNightIcons = new Dictionary<int, ReferenceModelSceneObject>(RiverCommon.DayAndNightIcons.Length);
            
            // Looks for scatter_0 to scatter_4, one per reel index. Any that is missing is skipped
            // and gets no dictionary entry.
            for (int sC = 0; sC < 5; sC++)
            {
                var scatter = iconsScene.FindById<SceneObject>(string.Format("scatter_{0}", sC));
                if (scatter == null)
                    continue;

                var modelSceneObject = new ReferenceModelSceneObject(scatter.Game, null);
                var parent = scatter.Parent as SceneObject;
                // The order matters here. The icon is detached first and placed under the wrapper,
                // and then the wrapper takes its place under the old parent, so the wrapper is
                // what appears in the scene.
                parent.RemoveChild(scatter);
                modelSceneObject.AddChild(scatter);
                parent.AddChild(modelSceneObject);
                _scatterIcons[sC] = modelSceneObject;
            }

            for (int dN = 0; dN < RiverCommon.DayAndNightIcons.Length; dN++)
            {
                // The dictionary keys are the icon indices themselves, not loop positions, so
                // GetDayAndNightIcon can look them up by icon index.
                var index = RiverCommon.DayAndNightIcons[dN];
                var day = iconsScene.FindById<SceneObject>(string.Format("icon_fs_{0}", index));
                if (day == null)
                    continue;

                var modelSceneObject = new ReferenceModelSceneObject(day.Game, null);
                var parent = day.Parent as SceneObject;
                parent.RemoveChild(day);
                modelSceneObject.AddChild(day);
                parent.AddChild(modelSceneObject);
                _dayAndNightIcons[index] = modelSceneObject;
            }
        }

        public RiverSymbolIconDividedModel(SceneObject iconsScene, SceneObject soundsScene, int iconsCount, IIconNameConvention nameConvention, IList<Symbol> superSymbols, params FastString[] animationNames)
            : base(iconsScene, soundsScene, iconsCount, nameConvention, superSymbols, animationNames)
        {
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Indices 0, 1, 14 and 15 return this reel's scatter wrapper only for non-animated
            // requests. Animated requests fall through to the later cases.
            if ((iconIndex == 0 || iconIndex == 1 || iconIndex == 14 || iconIndex == 15) && !animated && _scatterIcons[reelIndex] != null)
                return _scatterIcons[reelIndex];

            // Day-and-night wrappers are used only while free spins are on and no animation is
            // requested.
            if (ReelsProbe.DoArrayContainsSymbolWithIndex(RiverCommon.DayAndNightIcons, iconIndex) && RiverIconModelComponent.FreeSpinsMode && !animated)
                return GetDayAndNightIcon(iconIndex);

            if (iconIndex == 13)
                return GetFakeWildIcon(reelIndex, animated);

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        private SceneObject GetFakeWildIcon(int reelIndex, bool animated)
        {
            // The reel index must be 0 to 4 to index this five-entry table.
            var wild = _replacingWildIcon[reelIndex];

            SceneObject result;
            // In free spins the mapped wild comes from the day-and-night wrappers, so it must be
            // one of those indices. Otherwise the base model builds it.
            if (RiverIconModelComponent.FreeSpinsMode)
                result = GetDayAndNightIcon(wild);
            else
                result = base.GetIconInternal(reelIndex, wild, animated);

            return result;
        }

        private SceneObject GetDayAndNightIcon(int iconIndex)
        {
            return _dayAndNightIcons[iconIndex];
        }
    }
}
