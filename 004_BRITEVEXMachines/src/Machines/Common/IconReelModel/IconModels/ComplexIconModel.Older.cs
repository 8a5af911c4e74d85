/*
 * Explicit implementation of the older icon model interface. Icon and sound requests go to the
 * sub-model that the complex model info gives for the icon index, and the indexes are passed
 * through unchanged.
 */
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public partial class ComplexIconModel
    {
        SceneObject IIconModel.Icon(int reelIndex, int iconIndex, bool animated)
        {
            return GetComplexIconModelInfo(iconIndex).IconModel.Icon(reelIndex, iconIndex, animated);
        }

        BaseSoundSceneObject IIconModel.GetIconSound(int iconIndex)
        {
            return GetComplexIconModelInfo(iconIndex).IconModel.GetIconSound(iconIndex);
        }
    }
}
