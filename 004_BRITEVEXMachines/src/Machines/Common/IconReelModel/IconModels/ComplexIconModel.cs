/*
 * Combines several icon models into one by choosing, for each icon index, which model serves it.
 * Each parameter pairs a model with the icon indexes it owns. Lookup walks the parameters in order
 * and takes the first whose list contains the icon or is empty, so an empty list catches every
 * index not claimed earlier. Icon and GetIconSound forward to the chosen model, and IconCount
 * reads the first model's static mapping.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public class ComplexIconModelParam
    {
        public readonly IIconModel IconModel;

        public readonly int[] IconIndexes;

        public ComplexIconModelParam(IIconModel iconModel, int[] iconIndexes)
        {
            IconModel = iconModel;
            IconIndexes = iconIndexes;
        }
    }

    public partial class ComplexIconModel : IIconModel
    {
        protected readonly ComplexIconModelParam[] IconModelParams;

        public ComplexIconModel(params ComplexIconModelParam[] iconModelParams)
        {
            // At least one parameter is required; IconCount reads element 0 unconditionally.
            if (iconModelParams == null || iconModelParams.Length == 0)
            {
                throw new ArgumentException("Parameter 'iconModelInfos' couldn't be null or empty.");
            }

            IconModelParams = iconModelParams;
        }

        public Dictionary<int, int> StaticIconsMapping { get; private set; }
        public Dictionary<int, int> AnimatedIconsMapping { get; private set; }
        public Dictionary<int, int> SoundsMapping { get; private set; }

        public int IconCount(int reelIndex)
        {
            // reelIndex is ignored; the count is the size of the first model's static mapping for
            // every reel.
            return IconModelParams[0].IconModel.StaticIconsMapping.Count;
        }

        public AbstractNode Icon(int reelIndex, int iconIndex, bool animated)
        {
            return SceneObjectNode.AsNode(GetComplexIconModelInfo(iconIndex).IconModel.Icon(reelIndex, iconIndex, animated));
        }

        public SoundPlayerNode GetIconSound(int iconIndex)
        {
            return GetComplexIconModelInfo(iconIndex).IconModel.GetIconSound(iconIndex);
        }

        protected ComplexIconModelParam GetComplexIconModelInfo(int iconIndex)
        {
            // Stays null when no parameter lists the index and none has an empty list.
            ComplexIconModelParam result = null;
            for (var i = 0; i < IconModelParams.Length; i++)
            {
                // Order matters: with A owning {1,2} followed by an empty-listed B, icon 2 goes to
                // A and icon 5 goes to B, whereas placing B first would send every index to B.
                if (IconModelParams[i].IconIndexes.Length == 0)
                {
                    result = IconModelParams[i];
                    break;
                }
                if (Array.IndexOf(IconModelParams[i].IconIndexes, iconIndex) > -1)
                {
                    result = IconModelParams[i];
                    break;
                }
            }
            return result;
        }

    }
}
