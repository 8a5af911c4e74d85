using System.Collections.Generic;
using Evtero;
using Evtero.Scene;

namespace ReelsEngine.ReelsSceneObjects
{
    public struct IconsInfo
    {
        public SceneObject Icon;
        public Vector2D Position;
        public int Id;
    }
    
    public interface IReelsIconsObject
    {
        List<IconsInfo> DrawableIcons { get; }
    }
}
