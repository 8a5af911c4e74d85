/*
 * Resolves a control type's scene metadata from whichever ResourcePathAttribute subtype it
 * carries, passing the tag to GetPath.
 */
using System;
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    public class UiControlSceneMetadataResolver : IUiControlSceneMetadataResolver
    {
        public SceneMetadata Resolve(Type type, object tag = null)
        {
            return ResourceMetadataUtils.GetResourceMetadata(type, tag);
        }
    }
}
