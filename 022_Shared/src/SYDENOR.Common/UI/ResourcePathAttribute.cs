/*
 * Base for attributes that give a scene path, possibly chosen by a tag, and its scene version.
 */
using System;
using ContentSystem.Scenes;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common.UI
{
    public abstract class ResourcePathAttribute : Attribute
    {
        public abstract string GetPath(object tag);
        public abstract SceneVersion Version { get; }
    }
}
