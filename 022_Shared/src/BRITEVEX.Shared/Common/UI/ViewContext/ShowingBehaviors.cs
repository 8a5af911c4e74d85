/*
 * Assembles and runs the chain of parts that presents a child node inside a view.
 * ShowingBehaviorBuilder records which effects were requested, and Build asks a parts factory for
 * them in a fixed order. Each new part wraps the Canvas of the one before it, and a final part
 * attaches the outermost canvas to the view. The returned BuiltBehavior attaches all parts in
 * build order on Show and disposes them in reverse on Dispose. ShowingBehaviors checks its inputs,
 * picks the AbstractNode factory and offers preset GenericShowingBehavior configurations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Components;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Controls;

namespace SYDENOR.Common.UI.ViewContext
{
    public class ShowingBehaviorBuilder<TScene> where TScene : GameComponent
    {
        private readonly TScene _view;
        private readonly TScene _child;
        private readonly IShowingBehaviorPartsFactory<TScene> _partsFactory;
        /// <summary>
        /// These flags are set by the builder methods and never cleared, so calling a method twice
        /// only replaces its settings.
        /// </summary>
        private bool _fade;
        private bool _snapshot;
        private bool _scale;
        private FadeSettings _fadeSettings;
        private ScaleSettings _scaleSettings;

        public ShowingBehaviorBuilder(TScene view, TScene child, IShowingBehaviorPartsFactory<TScene> factory)
        {
            _view = view;
            _child = child;
            _partsFactory = factory;
        }

        public ShowingBehaviorBuilder<TScene> Scale(ScaleSettings scaleSettings = null)
        {
            _scale = true;
            _scaleSettings = scaleSettings ?? new ScaleSettings();
            return this;
        }

        /// <summary>
        /// The fadeCoefficient argument sets InitialFadeCoefficient, not FadeCoefficient. The other
        /// fields keep the parameterless-constructor defaults, except Duration, which defaults here
        /// to 0 instead of 500.
        /// </summary>
        public ShowingBehaviorBuilder<TScene> Fade(float fadeCoefficient = ShowingBehaviorHelper.InitialFadeCoefficient,
            bool animate = true,
            float duration = 0,
            Action<AbstractTouchEvent> onTouch = null)
        {
            return Fade(new FadeSettings
                        {
                            InitialFadeCoefficient = fadeCoefficient,
                            Animate = animate,
                            Duration = duration,
                            OnTouchEvent = onTouch ?? FadeSettings.NoFadeTouchEventAction
                        });
        }

        public ShowingBehaviorBuilder<TScene> Fade(FadeSettings fadeSettings)
        {
            _fade = true;
            _fadeSettings = fadeSettings;
            return this;
        }

        public ShowingBehaviorBuilder<TScene> Snapshot()
        {
            _snapshot = true;
            return this;
        }

        /// <summary>
        /// Example with scale, fade and a snapshot view: the parts are AnimationObject(child)
        /// giving container C, Scale(C), Fade(C) giving fade node F, then Snapshot(F). Show then
        /// puts the child in C, C in F and F into the view, innermost first.
        /// </summary>
        public BuiltBehavior Build()
        {
            var parts = new List<IPartBehavior<TScene>>(5);

            var lastBehaviourPart = _child;

            if (_scale)
            {
                // Scale animates the centering container rather than the child, so the container
                // becomes the canvas that the next part wraps.
                var partBehavior = _partsFactory.AnimationObject(lastBehaviourPart);
                var scaleBehaviorPart = _partsFactory.Scale(partBehavior.Canvas, _scaleSettings);
                lastBehaviourPart = scaleBehaviorPart.Canvas;
                
                parts.Add(partBehavior);
                parts.Add(scaleBehaviorPart);
            }
            
            // The snapshot option takes effect only when the view implements ISnapshotNode;
            // otherwise the fade is the plain one and the outermost canvas is attached with Add.
            var snapshotBackObject = _view as ISnapshotNode<TScene>;
            if (_fade)
            {
                IPartBehavior<TScene> fadeBehavior;
                if (_snapshot && snapshotBackObject != null)
                {
                    fadeBehavior = _partsFactory.FadeWithSnapshot(lastBehaviourPart, snapshotBackObject, _fadeSettings);
                }
                else
                {
                    fadeBehavior = _partsFactory.Fade(lastBehaviourPart, _fadeSettings);
                }
                
                lastBehaviourPart = fadeBehavior.Canvas;
                parts.Add(fadeBehavior);
            }

            if (_snapshot && snapshotBackObject != null)
            {
                // Attaches the outermost canvas through AddView instead of AddChild.
                var snapshotBehaviorPart = _partsFactory.Snapshot(snapshotBackObject, lastBehaviourPart);
                parts.Add(snapshotBehaviorPart);
            }
            else
            {
                var addChildBehaviorPart = _partsFactory.Add(_view, lastBehaviourPart);
                parts.Add(addChildBehaviorPart);
            }

            // On dispose, parts are detached outermost first, so the view lets go of the chain
            // before the inner wrappers remove and dispose their nodes.
            return new BuiltBehavior(() =>
            {
                foreach (var partBehavior in parts)
                {
                    partBehavior.Add();
                }
            }, Enumerable.Reverse(parts));
        }
        
        public class BuiltBehavior : IDisposable
        {
            private readonly Action _showAction;
            private readonly IEnumerable<IDisposable> _disposables;

            public BuiltBehavior(Action showAction, IEnumerable<IDisposable> disposables)
            {
                _showAction = showAction;
                _disposables = disposables;
            }

            public void Show()
            {
                _showAction();
            }

            public void Dispose()
            {
                // Enumerable.Reverse is deferred, so the parts list is read in reverse when
                // Dispose runs.
                _disposables.DisposeAll();
            }
        }
    }
    
    public static class ShowingBehaviors<TScene> where TScene : AbstractNode
    {
        public static ShowingBehaviorBuilder<TScene> Build(TScene view, TScene child)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }
            if (child == null)
            {
                throw new ArgumentNullException(nameof(child));
            }

            // Only a TScene of AbstractNode is served, because ShowingBehaviorPartsFactory works
            // on AbstractNode; the cast back to ShowingBehaviorBuilder<TScene> then keeps the same
            // object. Any other type argument throws.
            if (typeof(TScene) == typeof(AbstractNode))
            {
                return new ShowingBehaviorBuilder<AbstractNode>(view, child, new ShowingBehaviorPartsFactory()) as ShowingBehaviorBuilder<TScene>;
            }

            throw new ArgumentNullException("In ShowingBehaviors<TScene> TScene is not AbstractNode");
        }

        public static GenericShowingBehavior<TScene> NoFadeShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Scale | ShowingBehaviorOptions.Snapshot
            };
        }

        public static GenericShowingBehavior<TScene> NoScaleShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade
            };
        }

        public static GenericShowingBehavior<TScene> DefaultShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade | ShowingBehaviorOptions.Scale
            };
        }

        public static GenericShowingBehavior<TScene> SnapshotBackShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade | ShowingBehaviorOptions.Scale | ShowingBehaviorOptions.Snapshot
            };
        }

        public static GenericShowingBehavior<TScene> SnapshotWithFadeBackShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade | ShowingBehaviorOptions.Snapshot
            };
        }

        /// <summary>
        /// A fade part with Fade held at 0 and no animation; InvisibleShowingBehavior uses the same
        /// flags and settings.
        /// </summary>
        public static GenericShowingBehavior<TScene> TutorialShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade,
                FadeSettings =
                {
                    InitialFadeCoefficient = 0,
                    FadeCoefficient = 0,
                    Animate = false
                }
            };
        }

        /// <summary>
        /// With a snapshot view, the tint becomes 1 − 0 × FadeTo = 1, so the snapshot keeps full
        /// brightness; without a snapshot view this matches the other zero-fade presets.
        /// </summary>
        public static GenericShowingBehavior<TScene> EmptyShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade | ShowingBehaviorOptions.Snapshot,
                FadeSettings =
                {
                    InitialFadeCoefficient = 0,
                    FadeCoefficient = 0,
                    Animate = false
                }
            };
        }

        public static GenericShowingBehavior<TScene> InvisibleShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>
            {
                Flags = ShowingBehaviorOptions.Fade,
                FadeSettings =
                {
                    InitialFadeCoefficient = 0,
                    FadeCoefficient = 0,
                    Animate = false
                }
            };
        }

        /// <summary>
        /// A FadeCoefficient of 1 makes Fade animate straight from FadeFrom to FadeTo, 0.6 to 1.0
        /// by default.
        /// </summary>
        public static GenericShowingBehavior<TScene> FadeShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>()
            {
                Flags = ShowingBehaviorOptions.Fade,
                FadeSettings =
                {
                    FadeCoefficient = 1.0f
                }
            };
        }

        /// <summary>
        /// With no flags, Show only adds the child to the view, with no wrapper nodes.
        /// </summary>
        public static IShowingBehavior<TScene> NullShowingBehavior()
        {
            return new GenericShowingBehavior<TScene>();
        }
    }
}
