using System;
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    public class SceneResourceAttribute : ResourcePathAttribute
    {
        public ScreenConstructor Ctor { get; private set; }
        public ScreenConstructor Constructor { get => Ctor; set => Ctor = value; }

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

        /// <summary>The form other versions' views write with the path as a named property (SceneFileName = ...).</summary>
        public SceneResourceAttribute()
            : this(null)
        {
        }

        /// <summary>The scene's path, as other versions' views name it.</summary>
        public string SceneFileName { get => _sceneObjectResourcePath; set => _sceneObjectResourcePath = value; }

        /// <summary>The form that names the screen constructor screenConstructor (scene version Gmf).</summary>
        public SceneResourceAttribute(string sceneObjectResourcePath, ScreenConstructor screenConstructor)
            : this(sceneObjectResourcePath, screenConstructor, SceneVersion.Gmf)
        {
        }

        /// <summary>The form other versions' views write with named arguments (path:, screenConstructor:, sceneVersion:).</summary>
        public SceneResourceAttribute(string path, SceneVersion sceneVersion, ScreenConstructor screenConstructor)
            : this(path, screenConstructor, sceneVersion)
        {
        }

        public override string GetPath(object tag)
        {
            return _sceneObjectResourcePath;
        }

        public string SceneObjectResourcePath => _sceneObjectResourcePath;

        public override SceneVersion Version => _version;

        /// <summary>The scene hierarchy's generation, as other versions' views name the scene version.</summary>
        public SceneVersion Hierarchy { get => _version; set => _version = value; }
    }
}
