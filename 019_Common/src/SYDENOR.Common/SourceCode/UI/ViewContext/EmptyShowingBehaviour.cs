/*
 * Shows a child with no animation: it is placed in a FadeSceneObject whose fade is the
 * InitialFadeCoefficient field, 0 unless changed, and never updated afterwards. The wrapper is
 * attached through SnapshotBackSceneObject.AddView with a request id when the view is one, or as a
 * plain child otherwise, and the returned IDisposable reverses this.
 */
using System;
using BRITEVEX.Shared.Logging;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI.Controls;
using XLog;

namespace SYDENOR.Common.UI.ViewContext
{
    public class EmptyShowingBehaviour : IShowingBehaviour
    {
        public float InitialFadeCoefficient = 0;
        /// <summary>
        /// A separate static counter from the other behaviours; the id ties AddView to RemoveView
        /// for one Show call.
        /// </summary>
        private static int _requestIdCounter;

        private static readonly Logger Log = LogManager.Default.GetLogger("EmptyShowingBehaviour");

        public IDisposable Show(SceneObject view, SceneObject child)
        {
            var fadeSceneObject = new FadeSceneObject(view.Game, view.ContentManager, InitialFadeCoefficient);

            var requestId = _requestIdCounter++;

            var snapshotBackSceneObject = view as SnapshotBackSceneObject;
            if (snapshotBackSceneObject != null)
            {
                Log.Info(LogCategory.UiEngine | LogCategory.Add,
                    string.Format("Calling snapshotBackSceneObject.AddView[{0}]: FadeSceneObject with child {1}.",
                        requestId, child.GetType().FullName));
                snapshotBackSceneObject.AddView(fadeSceneObject, requestId);
            }
            else
            {
                view.AddChild(fadeSceneObject);
            }

            fadeSceneObject.AddChild(child);

            return new DisposableSource(() =>
            {
                // Detaching the child first, without disposing it, keeps it out of whatever
                // removing the wrapper does to its graph.
                fadeSceneObject.RemoveChild(child, ComponentRemoveMode.None);
                if (snapshotBackSceneObject != null)
                {
                    Log.Info(LogCategory.UiEngine | LogCategory.Delete,
                        string.Format("Calling snapshotBackSceneObject.RemoveView[{0}]: FadeSceneObject with child {1}.",
                            requestId, child.GetType().FullName));
                    snapshotBackSceneObject.RemoveView(fadeSceneObject, requestId);
                }
                else
                {
                    view.RemoveChild(fadeSceneObject);
                }
            });
        }
    }
}
