/*
 * Base for scroll bars whose visibility follows Style. AlwaysVisible shows the bar on Initialize,
 * and DependsContent shows it on UpdateSize when the content is larger than the viewport along the
 * bar's direction. AutoHide shows it on Show and fades it on Hide with a hide action run by an
 * ActionActivator on the game's frame pulse. The hide action's Done sets Visible to false.
 * Subclasses compute the slider geometry in UpdateScrollBarParams and UpdatePosition from the
 * sizes stored by UpdateSize.
 */
using System;
using Evtero.Actions;
using Evtero.Scene;

namespace Evtero.SceneV2.Widgets
{
    public abstract class AbstractScrollBar : SceneObject, IScrollBar
    {
        private readonly Direction          direction;
        private          AbstractIntervalAction hideAction;
        private readonly ActionActivator    activator;
        private          Size               viewPortSize;
        private          Size               contentSize;

        public AbstractScrollBar(Game game, Direction direction) : base(game, null)
        {
            this.direction = direction;
            // The game is passed as the frame pulse that drives the hide action.
            activator = new ActionActivator(game);
            // Assigned through the property so the Done subscription is made.
            HideAction = CreateDefaultHideAnimation(this, DefaultHideAnimDuration);
        }

        public ScrollBarStyle Style
        {
            get; set;
        }

        private void SetInvisible()
        {
            Visible = false;
        }

        public Direction Direction
        {
            get
            {
                return direction;
            }
        }

        public AbstractIntervalAction HideAction
        {
            get
            {
                return hideAction;
            }
            set
            {
                // Unsubscribes the old action so it can no longer hide the bar.
                if (hideAction != null)
                {
                    hideAction.Done -= SetInvisible;
                }
                hideAction = value;
                if (hideAction != null)
                {
                    hideAction.Done += SetInvisible;
                }
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            if (Style == ScrollBarStyle.AlwaysVisible)
            {
                Visible = true;
            }

        }

        public void Show()
        {
            if (Style == ScrollBarStyle.AutoHide)
            {
                if (HasScrollingContent())
                {
                    // A running fade is ended first: End raises Done, which hides the bar, and the
                    // default animation restores opaque white. Visible is then set to true, so
                    // this order matters.
                    if (activator.Action != null && !activator.Action.IsDone)
                    {
                        activator.End();
                        activator.Action = null;
                    }
                    Visible = true;
                }
            }
        }

        public void Hide()
        {
            if (Style == ScrollBarStyle.AutoHide)
            {
                if (HideAction != null)
                {
                    // Assigning the action stops any earlier run, and Start calls Begin, which
                    // resets the elapsed time, so repeated Hide calls restart the fade.
                    activator.Action = HideAction;
                    activator.Start();
                }
                else
                {
                    Visible = false;
                }
            }
        }

        public void UpdateSize(Size viewPortSize, Size contentSize)
        {
            this.viewPortSize = viewPortSize;
            this.contentSize  = contentSize;
            // The parent's size is the area the slider moves in, so this needs SceneParent to be
            // set.
            UpdateScrollBarParams(SceneParent.Model.size, contentSize, viewPortSize);
            if (Style == ScrollBarStyle.DependsContent)
            {
                Visible = HasScrollingContent();
            }
        }

        public abstract void UpdatePosition(Vector2D contentPosition);

        protected void Update()
        {
            UpdateScrollBarParams(SceneParent.Model.size, contentSize, viewPortSize);
        }

        /// <summary>
        /// Example: a vertical bar with a viewport height of 300 and a content height of 500
        /// returns true; equal heights return false.
        /// </summary>
        protected bool HasScrollingContent()
        {
            bool isHorizontal = direction == Direction.Horizontal;
            int viewPortSpaceSize = isHorizontal ? viewPortSize.Width : viewPortSize.Height;
            int viewSpaceSize = isHorizontal ? contentSize.Width : contentSize.Height;
            return viewSpaceSize > viewPortSpaceSize;
        }

        protected abstract void UpdateScrollBarParams(Size scrollSliderSize, Size contentSize, Size viewPortSize);

        /// <summary>
        /// Interpolates the object's color from opaque white to transparent white over the
        /// duration, writing each value to the model. On Done it restores opaque white so the next
        /// Show is visible.
        /// </summary>
        public static InterpolateAction<Color> CreateDefaultHideAnimation(SceneObject sceneObject, float duration)
        {
            Color color = Color.White;
            var action = new InterpolateAction<Color>().
               WithParameters(duration, color, new Color(color.R, color.G, color.B, 0),
               (v1, v2, amount) => Color.LinearInterpolation(v1, v2, amount));
            action.ValueChange += v => sceneObject.Model.Color = v;
            action.Done += () => sceneObject.Model.Color = color;
            return action;
        }

        /// <summary>
        /// Read only in the constructor, so a change affects only bars created afterwards. The unit
        /// is whatever the frame pulse delivers to Step.
        /// </summary>
        public static float DefaultHideAnimDuration = 330.0f;
    }
}
