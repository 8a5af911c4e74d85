using System;
using Evtero.Scene;
using ReelsEngine.ReelsSceneObjects;

namespace ReelsEngine
{
    public static class ReelsIconsObjectExtensions
    {
        extension(IReelsIconsObject icons)
        {
            /// <summary>The model (position, scale..) of the icon renderer when it is a scene object, as the
            /// default IconRenderObjectComponent builds it; machines place their own icon layers by it.</summary>
            public SceneObjectModel Model
            {
                get
                {
                    if (icons is SceneObject sceneObject)
                    {
                        return sceneObject.Model;
                    }
                    throw new InvalidOperationException(
                        "The icon renderer " + icons.GetType().Name + " is not a scene object and has no scene model");
                }
            }
        }
    }
}
