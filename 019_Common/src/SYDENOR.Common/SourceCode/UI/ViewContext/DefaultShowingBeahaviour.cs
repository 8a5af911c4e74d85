/*
 * Shows a child as a modal layer that fades and grows in. The child sits in an animation node
 * inside a FadeSceneObject. The wrapper is added through SnapshotBackSceneObject.AddView with a
 * request id when the view is one, or as a plain child otherwise, and the returned IDisposable
 * undoes the same path. One animated value f runs from ScaleFrom to 1 over ShowDuration and drives
 * both the scale and the fade.
 */
using System;
using BRITEVEX.Shared.Logging;
using Evtero;
using Evtero.Ext.Utils;
using Evtero.Scene;
using static Evtero.Tweeners;
using SYDENOR.Common.UI.Controls;
using XLog;

namespace SYDENOR.Common.UI.ViewContext
{
    public class DefaultShowingBeahaviour : IShowingBehaviour
    {
        private const float InitialFadeCoefficient = 1f;
        private const float DefaultFadeCoefficient = 0.8f;
        private const float DefaultScaleFrom = 0.6f;
        private const float DefaultScaleTo = 1.0f;
        private const float DefaultShowDuration = 500;

        public float FadeCoefficient;
        public float ScaleFrom;
        public float ShowDuration;

        /// <summary>
        /// Static, so ids are shared by every instance of this class; the same id is passed to
        /// AddView and RemoveView and appears in both log lines.
        /// </summary>
        private static int _requestIdCounter;

        private static readonly Logger Log = LogManager.Default.GetLogger("DefaultShowingBeahaviour");

        public DefaultShowingBeahaviour()
        {
            FadeCoefficient = DefaultFadeCoefficient;
            ScaleFrom = DefaultScaleFrom;
            ShowDuration = DefaultShowDuration;
        }

        public IDisposable Show(SceneObject view, SceneObject child)
        {
            var displayRect = view.Game.Platform.GraphicsDevice.CoordinateSystem;
            // Starts at fade 1 until the animator's updates set it.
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

            // Placing both origin and position at the display centre makes scaling pivot around
            // the centre instead of a corner.
            var animationSceneObject = new SceneObject(view.Game, view.ContentManager)
            {
                Model =
                {
                    Origin = new Vector2D(displayRect.Left + displayRect.Width / 2, displayRect.Top + displayRect.Height / 2),
                    Position = new Vector2D(displayRect.Left + displayRect.Width / 2, displayRect.Top + displayRect.Height / 2)
                }
            };

            animationSceneObject.AddChild(child);
            fadeSceneObject.AddChild(animationSceneObject);

            var animator = new Animator(animationSceneObject.FramePulse);
            // With the defaults, f goes from 0.6 to 1, so the fade goes from 0.48 to 0.8 and the
            // scale from 0.6 to 1. The easing is always given the constant 0.8, not the
            // FadeCoefficient field.
            animator.LinearInterpolationWithDone(ShowDuration, ScaleFrom,
                DefaultScaleTo, f =>
                {
                    fadeSceneObject.Fade = FadeCoefficient * f;
                    animationSceneObject.Model.Scale = new Vector2D(f, f);
                },
                (a, b, c) => Elastic.EaseOut(a, b, c, DefaultFadeCoefficient),
                () => { }
            );

            return new DisposableSource(() =>
            {
                animator.Dispose();
                if (snapshotBackSceneObject != null)
                {
                    // The child is detached with ComponentRemoveMode.None before the wrapper is
                    // removed, so removing the wrapper does not take the child with it.
                    animationSceneObject.RemoveChild(child, ComponentRemoveMode.None);
                    Log.Info(LogCategory.UiEngine | LogCategory.Delete,
                        string.Format("Calling snapshotBackSceneObject.RemoveView[{0}]: FadeSceneObject with child {1}.",
                            requestId, child.GetType().FullName));
                    snapshotBackSceneObject.RemoveView(fadeSceneObject, requestId);
                }
                else
                {
                    animationSceneObject.RemoveChild(child, ComponentRemoveMode.None);
                    view.RemoveChild(fadeSceneObject);
                }
            });
        }
    }
}
