/*
 * Loads scenes and scene resources, builds scenes from resources, and frees them again by file or
 * by scene.
 */
using System;
using Evtero.Scene;
using Evtero.SceneV2.Resource;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IResourceManager : IDisposable
    {
        /// <summary>
        /// The key defaults to "root".
        /// </summary>
        SceneObject LoadScene(string sceneFile, string key = "root");

        SceneResource LoadResource(string sceneFile);

        SceneObject BuildScene(SceneResource source);

        void Clear(string sceneFile);

        void Clear(SceneObject scene);
    }
}
