/*
 * Scene path attribute whose path is a format pattern filled with the tag; its version is always
 * Gmf.
 */
using System;
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SceneResourcePathPatternAttribute : ResourcePathAttribute
    {
        private readonly string _sceneObjectPathPattern;

        public SceneResourcePathPatternAttribute(string sceneObjectPathPattern)
        {
            _sceneObjectPathPattern = sceneObjectPathPattern;
        }

        public override string GetPath(object tag)
        {
            // Pattern "Level{0}" with tag 3 gives "Level3"; a null tag fills in an empty string.
            return string.Format(_sceneObjectPathPattern, tag);
        }

        public override SceneVersion Version => SceneVersion.Gmf;
    }
}
