/*
 * Resolves icon scene objects by reel and icon index, static or animated, and icon sounds by
 * index, and exposes three integer-to-integer mapping dictionaries.
 */
using System.Collections.Generic;
using Evtero.Scene;

namespace ReelsEngine
{
    public interface IIconModel
    {
        SceneObject Icon(int reelIndex, int iconIndex, bool animated = true);
        BaseSoundSceneObject GetIconSound(int iconIndex);
        Dictionary<int, int> StaticIconsMapping { get; }
        Dictionary<int, int> AnimatedIconsMapping { get; }
        Dictionary<int, int> SoundsMapping { get; }
    }
}
