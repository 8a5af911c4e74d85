/*
 * Disposable source that loads and builds a scene object from a path.
 */
using System;
using Evtero.Scene;

namespace NewMinigameEngine.Core
{
    public interface ISceneProvider:IDisposable
    {
        SceneObject LoadAndBuildScene(string path);
    }
}
