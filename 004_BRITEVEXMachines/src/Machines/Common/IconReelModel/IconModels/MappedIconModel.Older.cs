/*
 * Explicit implementation of the older icon model interface that translates the icon index before
 * forwarding. The index is reduced to a simple index, remapped through the icon mapping or the
 * sound mapping, turned back into a complex index and passed to the wrapped model.
 */
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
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
