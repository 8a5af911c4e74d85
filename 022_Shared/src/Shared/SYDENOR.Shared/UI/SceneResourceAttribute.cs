/*
 * Scene path attribute with a fixed path, a scene version and a screen constructor choice; several
 * properties are alternate names over the same fields.
 */
using System;
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    public class SceneResourceAttribute : ResourcePathAttribute
    {
        public ScreenConstructor Ctor { get; private set; }
        /// <summary>
        /// Unlike Ctor, whose setter is private, this settable alias can be used as a named
        /// attribute argument.
        /// </summary>
        public ScreenConstructor Constructor { get => Ctor; set => Ctor = value; }

        /// <summary>
        /// These '@' and '#' markers are the ones ScenePathResolver replaces with aspect and
        /// platform fragments.
        /// </summary>
        public const string AspectPattern = "@";
        public const char AspectPatternChar = '@';
        
        public const string PlatformPattern = "#";
        public const char PlatformPatternChar = '#';

        private string _sceneObjectResourcePath;
        private SceneVersion _version;

        public SceneResourceAttribute(string sceneObjectResourcePath, ScreenConstructor ctor = ScreenConstructor.SharedCM, SceneVersion version = SceneVersion.Gmf)
        {
            _sceneObjectResourcePath = sceneObjectResourcePath;
            _version = version;
            Ctor = ctor;
        }

        /// <summary>
        /// Leaves the path null with SharedCM and Gmf; the path can then be given through
        /// SceneFileName.
        /// </summary>
        public SceneResourceAttribute()
            : this(null)
        {
        }

        public string SceneFileName { get => _sceneObjectResourcePath; set => _sceneObjectResourcePath = value; }

        public SceneResourceAttribute(string sceneObjectResourcePath, ScreenConstructor screenConstructor)
            : this(sceneObjectResourcePath, screenConstructor, SceneVersion.Gmf)
        {
        }

        /// <summary>
        /// Same as the main constructor, with version and constructor in swapped argument order.
        /// </summary>
        public SceneResourceAttribute(string path, SceneVersion sceneVersion, ScreenConstructor screenConstructor)
            : this(path, screenConstructor, sceneVersion)
        {
        }

        public override string GetPath(object tag)
        {
            // The tag is ignored; every call returns the stored path.
            return _sceneObjectResourcePath;
        }

        public string SceneObjectResourcePath => _sceneObjectResourcePath;

        public override SceneVersion Version => _version;

        /// <summary>
        /// Another alias for the version returned by Version.
        /// </summary>
        public SceneVersion Hierarchy { get => _version; set => _version = value; }
    }
}
