/*
 * Shows a child with a fade only. The child goes into a FadeSceneObject added straight to the
 * view, with no SnapshotBackSceneObject handling, and Fade is interpolated linearly from
 * FadeFromCoefficient to FadeToCoefficient over ShowDuration, which by default is 0 to 0.8 over
 * 500. Disposing the returned object stops the animator and removes both the child and the
 * wrapper.
 */
using System;
using BRITEVEX.Shared.Logging;
using Evtero;
using Evtero.Ext.Utils;
using Evtero.Scene;
using SYDENOR.Common.UI.Controls;
using XLog;

namespace SYDENOR.Common.UI.ViewContext
{
    public class FadeShowingBeahaviour : IShowingBehaviour
    {
        private const float InitialFadeCoefficient = 1f;
        private const float DefaultFadeFromCoefficient = 0f;
        private const float DefaultFadeToCoefficient = 0.8f;
        private const float DefaultShowDuration = 500;

        private static readonly Logger Log = LogManager.Default.GetLogger("FadeShowingBehaviour");
        
        public float FadeFromCoefficient { get; set; }
        public float FadeToCoefficient { get; set; }
        public float ShowDuration { get; set; }

        public FadeShowingBeahaviour()
        {
            FadeFromCoefficient = DefaultFadeFromCoefficient;
            FadeToCoefficient = DefaultFadeToCoefficient;
            ShowDuration = DefaultShowDuration;
        }

        public IDisposable Show(SceneObject view, SceneObject child)
        {
            // Fade is 1 at creation and only changes once the animator starts updating it.
            var fadeSceneObject = new FadeSceneObject(view.Game, view.ContentManager, InitialFadeCoefficient);
            view.AddChild(fadeSceneObject);
            fadeSceneObject.AddChild(child);
            Log.Info(LogCategory.UiEngine | LogCategory.Add, string.Format("Add child {0} to FadeSceneObject", child.GetType().FullName));

            var animator = new Animator(fadeSceneObject.FramePulse);
            animator.LinearInterpolation(ShowDuration, FadeFromCoefficient,
                FadeToCoefficient, f => { fadeSceneObject.Fade = f; });

            return new DisposableSource(() =>
            {
                animator.Dispose();
                // Unlike the other behaviours, the child is removed with
                // ComponentRemoveMode.DisposeGraph instead of None, so changing this mode changes
                // what happens to the child on close.
                fadeSceneObject.RemoveChild(child, ComponentRemoveMode.DisposeGraph);
                view.RemoveChild(fadeSceneObject);
                Log.Info(LogCategory.UiEngine | LogCategory.Delete, string.Format("Remove fade from child {0}", child.GetType().FullName));
            });
        }
    }
}
