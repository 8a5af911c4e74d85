using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    /// <summary>
    /// The complex model where the reels engine takes it (ReelsEngine.IIconModel gives scene objects and sound scene
    /// objects): each icon and sound from the model that holds its index, as the reels engine's form of that model gives it.
    /// </summary>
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
