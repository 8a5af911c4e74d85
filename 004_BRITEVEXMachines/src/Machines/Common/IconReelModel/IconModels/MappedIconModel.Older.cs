using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    /// <summary>
    /// The mapped model where the reels engine takes it (ReelsEngine.IIconModel gives scene objects and sound scene
    /// objects): the same mapping of icon and sound indexes, the icons and sounds of the model it wraps.
    /// </summary>
    public partial class MappedIconModel
    {
        SceneObject IIconModel.Icon(int reelIndex, int iconIndex, bool animated)
        {
            return _iconModel.Icon(reelIndex, ToComplexIconIndex(GetMappedIconIndex(_iconMapping, ToSimpleIconIndex(iconIndex))), animated);
        }

        BaseSoundSceneObject IIconModel.GetIconSound(int iconIndex)
        {
            return _iconModel.GetIconSound(ToComplexIconIndex(GetMappedIconIndex(_soundMapping, ToSimpleIconIndex(iconIndex))));
        }
    }
}
