using System;
using Evtero.Scene;
using Evtero.SceneV2.Resource;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>Loads and frees the scenes of a mini game's rounds (MinigameResourceManager in the machines).</summary>
    public interface IResourceManager : IDisposable
    {
        SceneObject LoadScene(string sceneFile, string key = "root");

        SceneResource LoadResource(string sceneFile);

        SceneObject BuildScene(SceneResource source);

        void Clear(string sceneFile);

        void Clear(SceneObject scene);
    }
}
