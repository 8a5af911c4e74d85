/*
 * Shows a child inside a fade layer attached to a view and returns an IDisposable that undoes the
 * attachment. A SnapshotBackSceneObject view is handled through AddView and RemoveView with a
 * request id, and both calls are logged; any other view uses plain AddChild and RemoveChild.
 */
using System;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverBoatShowingBehaviour
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("CustomShowingBehaviour");

        public float InitialFadeCoefficient;

        /// <summary>
        /// Static, so ids are shared by all instances; post-increment gives 0 to the first call.
        /// The same id is passed to AddView and RemoveView and appears in both log lines, so each
        /// add can be matched to its remove.
        /// </summary>
        private static int _requestIdCounter;

        public IDisposable Show(SceneObject view, SceneObject child, FadeSceneObject fadeSceneObject)
        {
            if (fadeSceneObject == null)
            {
                // Built from the view's game and content manager, starting at
                // InitialFadeCoefficient.
                fadeSceneObject = new FadeSceneObject(view.Game, view.ContentManager, InitialFadeCoefficient);
            }

            var snapshotSceneObject = view as SnapshotBackSceneObject;
            int requestId = _requestIdCounter++;

            if (snapshotSceneObject != null)
            {
                Log.Info(LogCategory.UiEngine | LogCategory.Add, $"Calling snapshotBackSceneObject.AddView[{requestId}]: FadeSceneObject with child {child.GetType().FullName}.");
                snapshotSceneObject.AddView(fadeSceneObject, requestId);
            }
            else
            {
                view.AddChild(fadeSceneObject);
            }
            // The child is attached only after the fade layer is on the view.
            fadeSceneObject.AddChild(child);

            // Disposal detaches the child first, then removes the fade layer with DisposeComponent
            // mode; this also applies to a fade object supplied by the caller.
            var source = new DisposableSource(() =>
            {
                fadeSceneObject.RemoveChild(child);
                if (snapshotSceneObject != null)
                {
                    Log.Info(LogCategory.UiEngine | LogCategory.Delete, $"Calling snapshotBackSceneObject.RemoveView[{requestId}]: FadeSceneObject with child {child.GetType().FullName}.");
                    snapshotSceneObject.RemoveView(fadeSceneObject, requestId, ComponentRemoveMode.DisposeComponent);
                }
                else
                {
                    view.RemoveChild(fadeSceneObject, ComponentRemoveMode.DisposeComponent);
                }
            });
            return source;
        }
    }
}
