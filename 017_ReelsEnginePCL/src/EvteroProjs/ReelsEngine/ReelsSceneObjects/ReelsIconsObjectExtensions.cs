/*
 * Adds a Model property to any IReelsIconsObject through an extension block. It returns the scene
 * model when the object is also a SceneObject, and otherwise throws InvalidOperationException
 * naming the runtime type.
 */
using System;
using Evtero.Scene;

namespace ReelsEngine
{
    public static class ReelsIconsObjectExtensions
    {
        extension(IReelsIconsObject icons)
        {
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
