/*
 * Produces the parts that ShowingBehaviorBuilder chains together to present a child node: a
 * centered container for scaling, a scale animator, a fade layer, a fade that tints a snapshot,
 * attachment to a snapshot view, and plain attachment to a container view. Each part is a
 * PartBehavior that pairs a Canvas node, which the next part wraps, with an add action that does
 * the attaching and a dispose action that undoes it. Animators are created when a part is made,
 * but nodes are attached only when Add runs.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Ext.Utils;
using Evtero.Graphics;
using Evtero.Graphics.Effects;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils.Tweeners;
using SYDENOR.Common.UI.Controls;

namespace SYDENOR.Common.UI.ViewContext
{
    public class ShowingBehaviorPartsFactory : IShowingBehaviorPartsFactory<AbstractNode>
    {
        public IPartBehavior<AbstractNode> AnimationObject(AbstractNode child)
        {
            // The container's origin and position are both set to the projection midpoint, so
            // scaling it grows and shrinks the child around that midpoint.
            var animationSceneObject = new ContainerNode(child.Game, 0);
            animationSceneObject.TransformModel.Origin = child.Game.GetCurrentProjection().GetMidpoint();
            animationSceneObject.TransformModel.Position = animationSceneObject.TransformModel.Origin;
            return new PartBehavior(animationSceneObject, () => { animationSceneObject.AddChild(child); }, () =>
            {
                animationSceneObject.RemoveChild(child);
                animationSceneObject.Dispose();
            });
        }

        public IPartBehavior<AbstractNode> Scale(AbstractNode child, ScaleSettings scaleSettings)
        {
            // Scales the node passed in, which in the builder is the centering container from
            // AnimationObject. The value moves from ScaleFrom to ScaleTo, 0.6 to 1.0 by default,
            // along an elastic ease-out curve.
            var scaleAnimator = new Animator(child.GetFramePulse());
            scaleAnimator.LinearInterpolation(scaleSettings.Duration, scaleSettings.ScaleFrom, scaleSettings.ScaleTo, (f) =>
            {
                child.TransformModel.Scale = new Vector2D(f, f);
            }, (time) => Elastic.EaseOutOnUnitInterval(time, amplitude: ShowingBehaviorHelper.DefaultFadeCoefficient));

            // Nothing is attached here, so Add does nothing and the cleanup only disposes the
            // animator.
            return new PartBehavior(child, () => {}, () => scaleAnimator.Dispose());
        }

        public IPartBehavior<AbstractNode> Fade(AbstractNode child, FadeSettings fadeSettings)
        {
            var fadeNode = new FadeNode(child.Game, fadeSettings.InitialFadeCoefficient);

            if (fadeSettings.Animate)
            {
                var fadeNodeAnimator = new Animator(fadeNode.FramePulse);
                fadeNodeAnimator.LinearInterpolation(fadeSettings.Duration, fadeSettings.FadeFrom, fadeSettings.FadeTo, (f) =>
                {
                    fadeNode.Fade = fadeSettings.FadeCoefficient * f;
                },
                (time) => Elastic.EaseOutOnUnitInterval(time, amplitude: ShowingBehaviorHelper.DefaultFadeCoefficient));
                // Handed to the fade node through AddOwnership rather than to the part's dispose
                // action, which only disposes the fade node itself.
                fadeNode.AddOwnership(fadeNodeAnimator);
            }
            else
            {
                fadeNode.Fade = fadeSettings.FadeCoefficient * fadeSettings.FadeTo;
            }
            
            // Touches on the fade layer go to OnTouchEvent; the cleanup action unsubscribes the
            // same delegate before it removes the child.
            fadeNode.Touch += fadeSettings.OnTouchEvent;

            return new PartBehavior(fadeNode, () => { fadeNode.AddChild(child); },
                () =>
                {
                    fadeNode.Touch -= fadeSettings.OnTouchEvent;
                    fadeNode.RemoveChild(child);
                    fadeNode.Dispose();
                });
        }

        public IPartBehavior<AbstractNode> FadeWithSnapshot(
            AbstractNode child, 
            ISnapshotNode<AbstractNode> snapshotBackObject,
            FadeSettings fadeSettings)
        {
            var game = child.Game;
            var touchableSceneObject = new WidgetNode(game, 0);

            // Requires the concrete SnapshotBackNode type, because its texture and effect are
            // changed directly.
            var snapshotBackSceneObject = (SnapshotBackNode) snapshotBackObject;
            var texture = snapshotBackSceneObject.Texture;
            var oldEffect = snapshotBackSceneObject.Effect;

            // The color tint is combined with the snapshot texture through this effect; the
            // previous effect is kept and restored in the cleanup action.
            snapshotBackSceneObject.Effect = new VertexColor(game.RenderSupport)
            {
                TextureFunction = TextureFunction.Combine
            };

            Action<WidgetNode, AbstractTouchEvent> onTouchEvent = (w, e) => fadeSettings.OnTouchEvent(e);

            touchableSceneObject.TouchEvent += onTouchEvent;
            touchableSceneObject.Disabled = false;
            // The touchable area covers the whole current projection, so touches anywhere inside
            // it reach OnTouchEvent.
            touchableSceneObject.TouchableArea = RectangleF.ToRectangle(game.GetCurrentProjection());

            if (fadeSettings.Animate)
            {
                var fadeNodeAnimator = new Animator(touchableSceneObject.FramePulse);
                fadeNodeAnimator.LinearInterpolation(fadeSettings.Duration, fadeSettings.FadeFrom, fadeSettings.FadeTo, (f) =>
                {
                    // Darkens the snapshot texture rather than fading a node. With default
                    // settings the gray level goes from 1 − 0.8 × 0.6 = 0.52 to 1 − 0.8 × 1.0 =
                    // 0.2.
                    texture.TransformModel.Color = GetOpaqueColor(1.0f - fadeSettings.FadeCoefficient * f);
                },
                    (time) => Elastic.EaseOutOnUnitInterval(time, amplitude: ShowingBehaviorHelper.DefaultFadeCoefficient));
                touchableSceneObject.AddOwnership(fadeNodeAnimator);
            }
            else
            {
                texture.TransformModel.Color = GetOpaqueColor(1.0f - fadeSettings.FadeCoefficient * fadeSettings.FadeTo);
            }
            
            return new PartBehavior(
              touchableSceneObject,
              () => { touchableSceneObject.AddChild(child); },
              () =>
              {
                  touchableSceneObject.TouchEvent -= onTouchEvent;
                  snapshotBackSceneObject.Effect = oldEffect;
                  touchableSceneObject.RemoveChild(child);
                  touchableSceneObject.Dispose();
              }
            );
        }

        /// <summary>
        /// Builds a gray whose red, green and blue all equal the coefficient, with alpha fixed at
        /// 1.
        /// </summary>
        private static Color GetOpaqueColor(float coefficient)
        {
            return new Color(new ColorF(coefficient, coefficient, coefficient, 1.0f));
        }

        public IPartBehavior<AbstractNode> Snapshot(ISnapshotNode<AbstractNode> snapshotBackSceneObject, AbstractNode child)
        {
            return new PartBehavior(child, () => { snapshotBackSceneObject.AddView(child); },
                () => { snapshotBackSceneObject.RemoveView(child); });
        }

        public IPartBehavior<AbstractNode> Add(AbstractNode view, AbstractNode childCanvas)
        {
            // The view must be a ContainerNode for both actions to work.
            return new PartBehavior(view, () => { (view as ContainerNode).AddChild(childCanvas); },
                () => { (view as ContainerNode).RemoveChild(childCanvas); });
        }
        
        public class PartBehavior : IPartBehavior<AbstractNode>
        {
            private readonly Action _add;
            private readonly Action _dispose;

            public PartBehavior(AbstractNode canvas, Action add, Action dispose)
            {
                _add = add;
                _dispose = dispose;
                Canvas = canvas;
            }
            

            public AbstractNode Canvas { get; private set; }
            public void Add()
            {
                _add();
            }

            public void Dispose()
            {
                _dispose();
            }
        }
    }
}
