/*
 * Scene path attribute holding several paths, with one picked per call by an index tag.
 */
using System;
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    public class MultiSceneResourceAttribute : ResourcePathAttribute
    {
        private readonly string[] _sceneObjectPaths;
        private readonly SceneVersion _version;

        public MultiSceneResourceAttribute(SceneVersion version = SceneVersion.Gmf, params string[] sceneObjectPaths) 
        {
            _version = version;
            _sceneObjectPaths = sceneObjectPaths;
        }

        public override string GetPath(object tag)
        {
            // The tag must be a boxed int: paths {"a","b"} with tag 1 give "b". A null tag or an
            // index out of range throws.
            return _sceneObjectPaths[(int) tag];
        }

        public override SceneVersion Version => _version;
    }
}
