/*
 * Shows a child over a dimmed screen that leaves one rectangle, the hole, undimmed. Four
 * FadeSceneObjects cover the display around the hole, a touchable node covers the hole itself, and
 * the child sits in a centre-pivoted animation node, all inside one container added to the view.
 * One animated value f from 0.6 to 1 over 500 drives the strips' fade and the child's scale, and
 * disposal removes the container after detaching the child.
 */
using System;
using System.Linq;
using BRITEVEX.Shared.Logging;
using Evtero;
using Evtero.Ext.Utils;
using Evtero.Scene;
using static Evtero.Tweeners;
using SYDENOR.Common.UI.Controls;
using XLog;

namespace SYDENOR.Common.UI.ViewContext
{
    /// <summary>
    /// Works bad if window was resized, don't use it.
    /// </summary>
    public class TournamaniaSaPopupShowingBeahaviour : IShowingBehaviour
    {
        private const float FadeCoeff = 0.8f;

        /// <summary>
        /// Given in the display's coordinate system; the strips are computed from it once per Show.
        /// </summary>
        private readonly Rectangle _hole;

        private static readonly Logger Log = LogManager.Default.GetLogger("TournamaniaSaShowingBehaviour");

        public TournamaniaSaPopupShowingBeahaviour(Rectangle hole)
        {
            _hole = hole;
        }

        public IDisposable Show(SceneObject view, SceneObject child)
        {
            var displayRect = view.Game.Platform.GraphicsDevice.CoordinateSystem;

            var fadesContainer = new SceneObject(view.Game, view.ContentManager);
            view.AddChild(fadesContainer);
            Log.Info(LogCategory.UiEngine | LogCategory.Add, "Added fadeContainer to TournamaniaSaPopup");

            // This is the left strip at full height; the next three sit above the hole, below it,
            // and to its right at full height. For a 1000 by 600 display at the origin and a hole
            // at (200, 100) sized 300 by 200, the strips are (0,0,200,600), (200,0,300,100),
            // (200,300,300,300) and (500,0,500,600). A hole that reaches outside the display gives
            // negative sizes.
            fadesContainer.AddChild(new FadeSceneObject(view.Game, view.ContentManager, FadeCoeff)
            {
                Rectangle = new RectangleF(displayRect.Left, displayRect.Top, _hole.Left - displayRect.Left,
                    displayRect.Height)
            });
            fadesContainer.AddChild(new FadeSceneObject(view.Game, view.ContentManager, FadeCoeff)
            {
                Rectangle = new RectangleF(_hole.Left, displayRect.Top, _hole.Width,
                    _hole.Top - displayRect.Top)
            });
            fadesContainer.AddChild(new FadeSceneObject(view.Game, view.ContentManager, FadeCoeff)
            {
                Rectangle = new RectangleF(_hole.Left, _hole.Bottom, _hole.Width,
                    displayRect.Bottom - _hole.Bottom)
            });
            fadesContainer.AddChild(new FadeSceneObject(view.Game, view.ContentManager, FadeCoeff)
            {
                Rectangle = new RectangleF(_hole.Right, displayRect.Top,
                    displayRect.Right - _hole.Right,
                    displayRect.Height)
            });

            // Marked touchable, with the hole as its touch area, which is the only area no strip
            // covers.
            var touchableArea = new SceneObject(view.Game, view.ContentManager)
            {
                IsTouchable = true,
                TouchableArea = _hole
            };
            fadesContainer.AddChild(touchableArea);

            var animationSceneObject = new SceneObject(view.Game, view.ContentManager)
            {
                Model =
                {
                    Origin = new Vector2D(displayRect.Left + displayRect.Width / 2,
                        displayRect.Top + displayRect.Height / 2),
                    Position = new Vector2D(displayRect.Left + displayRect.Width / 2,
                        displayRect.Top + displayRect.Height / 2)
                }
            };
            animationSceneObject.AddChild(child);
            fadesContainer.AddChild(animationSceneObject);

            var animator = new Animator(animationSceneObject.FramePulse);
            animator.LinearInterpolation(500, 0.6f, 1, f =>
            {
                // The four strips are the FadeSceneObjects this method adds to the container, so
                // each frame sets them to 0.8 times f, from 0.48 at the start to 0.8 at the end.
                foreach (
                    var sceneObject in
                        fadesContainer.Components.All.OfType<FadeSceneObject>())
                {
                    sceneObject.Fade = FadeCoeff*f;
                }
                animationSceneObject.Model.Scale = new Vector2D(f, f);
            }, (a, b, c) => Elastic.EaseOut(a, b, c, FadeCoeff));

            return new DisposableSource(() =>
            {
                animator.Dispose();
                // The child is detached with ComponentRemoveMode.None before the container is
                // removed, so the container's removal does not reach it.
                animationSceneObject.RemoveChild(child, ComponentRemoveMode.None);
                view.RemoveChild(fadesContainer);
                Log.Info(LogCategory.UiEngine | LogCategory.Delete, "Removed FadeContainer from TournamaniaSaPopup");
            });
        }
    }
}
