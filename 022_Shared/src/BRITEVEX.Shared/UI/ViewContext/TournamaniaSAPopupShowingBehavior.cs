/*
 * Dims the whole screen except one rectangular hole, puts a touch widget over that hole, and shows
 * a child node that grows from the screen centre. Show casts the view to ContainerNode and hangs a
 * fade container under it holding four fade strips, the widget and an animation container for the
 * child. One animator then drives both fade strength and child scale. The returned disposable
 * stops the animator, detaches the child and removes the fade container.
 */
using System.Linq;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using Evtero.Utils.Tweeners;
using SYDENOR.Common.Logging;
using System;

namespace SYDENOR.Common.UI.ViewContext
{
    public class TournamaniaSaPopupShowingBeahavior : IShowingBehavior<AbstractNode>
    {
        /// <summary>
        /// Hole to leave undimmed, in the same coordinates as the projection rectangle.
        /// </summary>
        private readonly Rectangle _hole;
        /// <summary>
        /// Final fade strength, and also the parameter passed to the elastic easing.
        /// </summary>
        private const float FadeCoeff = 0.8f;

        private static readonly XLog.Logger Log =
            XLog.LogManager.Default.GetLogger("TournamaniaSaShowingBehaviour");

        public TournamaniaSaPopupShowingBeahavior(Rectangle hole)
        {
            _hole = hole;
        }

        public IDisposable Show(AbstractNode view, AbstractNode child)
        {
            var projection = view.Game.GetCurrentProjection().ToRectangle();

            var fadesContainer = new ContainerNode(view.Game);
            (view as ContainerNode).AddChild(fadesContainer);
            Log.Info(LogCategory.UiEngine | LogCategory.Add, "Added fadeContainer to TournamaniaSaPopup");

            // 1
            fadesContainer.AddChild(new FadeNode(view.Game, FadeCoeff)
            {
                FadeRectangle = new RectangleF(projection.X, projection.Y, _hole.X - projection.X,
                    projection.Height)
            });
            // 2
            fadesContainer.AddChild(new FadeNode(view.Game, FadeCoeff)
            {
                FadeRectangle = new RectangleF(_hole.X, projection.Y, _hole.Width, _hole.Y - projection.Y)
            });
            // 3
            fadesContainer.AddChild(new FadeNode(view.Game, FadeCoeff)
            {
                FadeRectangle = new RectangleF(_hole.X, _hole.GetBottom(),
                    _hole.Width, projection.GetBottom() - _hole.GetBottom())
            });
            // 4
            fadesContainer.AddChild(new FadeNode(view.Game, FadeCoeff)
            {
                FadeRectangle = new RectangleF(_hole.GetRight(), projection.Y, projection.GetRight() - _hole.GetRight(),
                    projection.Height)
            });

            // 5
            var backButtonWidget = new WidgetNode(view.Game)
            {
                Disabled = false,
                TouchableArea = _hole
            };
            fadesContainer.AddChild(backButtonWidget);


            var animationNode = new ContainerNode(view.Game);
            // Origin at the screen midpoint makes scaling happen around the centre; setting
            // Position equal to Origin keeps the node from shifting.
            animationNode.TransformModel.Origin = projection.GetMidpoint();
            animationNode.TransformModel.Position = animationNode.TransformModel.Origin;
            animationNode.AddChild(child);
            fadesContainer.AddChild(animationNode);

            var animator = new Animator(animationNode.GetFramePulse());
            // Interpolates from 0.6 to 1 over 500 with elastic easing, so fade runs from 0.48 to
            // 0.8 as scale runs from 0.6 to 1.
            animator.LinearInterpolation(500f,
                0.6f,
                1f,
                f =>
                {
                    // OfType skips the widget and animation node, which share this container.
                    foreach (var fadeNode in fadesContainer.Children.OfType<FadeNode>())
                    {
                        fadeNode.Fade = FadeCoeff*f;
                    }

                    animationNode.TransformModel.Scale = new Vector2D(f, f);
                },
                time => Elastic.EaseOutOnUnitInterval(time, FadeCoeff));

            return new DisposableSource(() =>
            {
                // Stopped first so the callback no longer touches nodes being removed.
                animator.Dispose();
                // The child is detached before the fade container is removed with Dispose mode, so
                // it is no longer among that container's descendants.
                animationNode.RemoveChild(child);
                (view as ContainerNode).RemoveChild(fadesContainer, ComponentRemoveMode.Dispose);
                Log.Info(LogCategory.UiEngine | LogCategory.Delete, "Removed FadeContainer from TournamaniaSaPopup");
            });
        }
    }
}
