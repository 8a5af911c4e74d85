/*
 * Contract for the scene engine: setup with a game, root and positioning service, an optional
 * scene provider for building scenes, replacement of the current scene, a single popup slot with
 * optional fade, and synchronous or background scene building.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;

namespace NewMinigameEngine.Core
{
    public interface IEvteroEngine:IDisposable
    {
        void Init(
            Game game, 
            SceneObject root, 
            IScenePositioningService scenePositioningService);
        void InitWithSceneProvider(ISceneProvider sceneProvider);
        void SetAsCurrentScene(SceneObject scene, 
            bool isNeedDeinitializePrev = true);
        void AddAsPopup(SceneObject popup, 
            bool isNeedDeinitializePrev = true, 
            bool isFadeNeed = true, 
            float fadeAmount = 0.5f);
        void RemovePopup(bool isNeedDeinitialize = true);
        Task<T> BuildSceneAsync<T>(Func<T> func) where T : SceneBase;
        T BuildScene<T>(Func<T> func) where T: SceneBase;
    }
}
