using System;

namespace ContentSystem.Scenes
{
    // Tells the UI factory which scene a view class is bound to.
    public interface IUiControlSceneMetadataResolver
    {
        SceneMetadata Resolve(Type type, object tag = null);
    }
}
