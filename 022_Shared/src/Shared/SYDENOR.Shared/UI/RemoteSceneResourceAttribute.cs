/*
 * Same as SceneResourceAttribute with identical defaults; its distinct type lets exact-type
 * lookups in ResourceMetadataUtils tell the two apart.
 */
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    public class RemoteSceneResourceAttribute : SceneResourceAttribute
    {
        public RemoteSceneResourceAttribute(string sceneObjectResourcePath, ScreenConstructor ctor = ScreenConstructor.SharedCM,
            SceneVersion version = SceneVersion.Gmf) : base(sceneObjectResourcePath, ctor, version)
        {
        }
    }
}
