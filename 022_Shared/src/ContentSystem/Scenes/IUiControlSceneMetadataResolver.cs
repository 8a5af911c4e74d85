/*
 * Finds the SceneMetadata, a path and a version, for a control type, optionally narrowed by a tag.
 */
using System;

namespace ContentSystem.Scenes
{
    public interface IUiControlSceneMetadataResolver
    {
        SceneMetadata Resolve(Type type, object tag = null);
    }
}
