/*
 * IconsInfo pairs an icon scene object with its draw position and icon id; IReelsIconsObject
 * exposes a list of these, which UpdateRenderSystem clears and refills on every update.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;

namespace ReelsEngine
{
    public struct IconsInfo
    {
        public SceneObject Icon;
        public Vector2D Position;
        public int Id;
    }
}

namespace ReelsEngine.ReelsSceneObjects
{
    public interface IReelsIconsObject
    {
        List<IconsInfo> DrawableIcons { get; }
    }
}
