/*
 * Provides a scrollable viewport, with content nodes kept in a container inside a rasterizer that
 * has scissoring enabled. The content offset is applied to that container as a negated position.
 * Touch events become Down, Move, Up and Cancel calls on a pluggable ScrollBehavior. The behavior
 * reports positions back through ChangePosition into ContentOffset, which moves the container,
 * updates the vertical bar and raises Scroll. Size changes go through UpdateGeometry, which passes
 * the new sizes to the behavior and bar and pulls the offset back into range. Update refreshes the
 * scissor rectangle from the viewport each time it runs.
 */
using System;
using Evtero.Events;
using Evtero.Input;
using Evtero.Models;
using AbstractModel = Evtero.Models.AbstractModel;
using Evtero.MVC;
using IScrollBar = Evtero.SceneV2.Widgets.IScrollBar;

namespace Evtero.Scene.V3.Widgets
{
    public class ScrollAreaNode : WidgetNode
    {
        private readonly RasterizerNode _clip;
        private readonly ContainerNode _contentView;
        private ScrollBehavior _scrollBehaviour;
        private IScrollBar _verticalBar;
        private Size _viewportSize;
        /// <summary>
        /// Once ViewportSize has been assigned, the stored size is used from then on in place of
        /// the bounding rect.
        /// </summary>
        private bool _viewportSizeSet;
        private Size _contentSize;
        private Vector2D _contentOffset;
        private Touch _previousTouch;

        /// <summary>
        /// Raised with the offset on every ContentOffset assignment, even one that leaves the value
        /// unchanged.
        /// </summary>
        public event Action<Vector2D> Scroll;

        /// <summary>
        /// ContentSize is assigned last so that _contentView already exists and receives the size.
        /// </summary>
        public ScrollAreaNode(Game game, Size size = default(Size)) : base(game)
        {
            _clip = new RasterizerNode(game);
            _clip.RasterizerModel.ScissorEnable = true;
            AddChild(_clip);
            _contentView = new ContainerNode(game);
            _clip.AddChild(_contentView);
            ContentSize = size;
        }

        /// <summary>
        /// This constructor creates no clip or content view, so those fields stay null; the null
        /// checks in ContentSize, ContentOffset and Update handle that.
        /// </summary>
        protected ScrollAreaNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public ContainerNode ContentView
        {
            get { return _contentView; }
        }

        public virtual ScrollBehavior ScrollBehaviour
        {
            get { return _scrollBehaviour; }
            set
            {
                // Unsubscribing the old behavior stops it from moving this area, and the new
                // behavior gets the current sizes straight away.
                if (_scrollBehaviour != null)
                    _scrollBehaviour.ChangePosition -= OnScrollPosition;
                _scrollBehaviour = value;
                if (_scrollBehaviour != null)
                {
                    _scrollBehaviour.ChangePosition += OnScrollPosition;
                    _scrollBehaviour.SetParams(ViewportSize, _contentSize);
                }
            }
        }

        /// <summary>
        /// Returns whatever ScrollBehaviour returns, including a subclass override's value.
        /// </summary>
        public ScrollBehavior ScrollToBehaviour => ScrollBehaviour;

        public virtual IScrollBar VerticalBar
        {
            get { return _verticalBar; }
            set
            {
                _verticalBar = value;
                if (_verticalBar != null)
                {
                    _verticalBar.UpdateSize(ViewportSize, _contentSize);
                    _verticalBar.UpdatePosition(ContentPosition);
                }
            }
        }

        public virtual Size ViewportSize
        {
            // Until a viewport size is set, the viewport follows the size of the node's bounding
            // rect.
            get { return _viewportSizeSet ? _viewportSize : new Size(BoundingRect.Width, BoundingRect.Height); }
            set
            {
                _viewportSize = value;
                _viewportSizeSet = true;
                UpdateGeometry();
            }
        }

        public virtual Size ContentSize
        {
            get { return _contentSize; }
            set
            {
                _contentSize = value;
                // The container is sized to the content at local origin.
                if (_contentView != null)
                    _contentView.BoundingRect = new Rectangle(value);
                UpdateGeometry();
            }
        }

        public virtual Vector2D ContentOffset
        {
            get { return _contentOffset; }
            set
            {
                _contentOffset = value;
                // Moving the container is what scrolls the visible content.
                if (_contentView != null)
                    _contentView.TransformModel.Position = ContentPosition;
                if (_verticalBar != null)
                    _verticalBar.UpdatePosition(ContentPosition);
                RaiseScroll(_contentOffset);
            }
        }

        protected void RaiseScroll(Vector2D contentOffset)
        {
            if (Scroll != null)
                Scroll(contentOffset);
        }

        private Vector2D ContentPosition
        {
            // The offset is how far the content is scrolled, so the container moves the opposite
            // way: an offset of (0, 120) puts the content at (0, -120).
            get { return new Vector2D(-_contentOffset.X, -_contentOffset.Y); }
        }

        public void AddContent(AbstractNode node)
        {
            // Nodes added here ride in the scrolled container inside the scissored rasterizer.
            _contentView.AddChild(node);
        }

        public void RemoveContent(AbstractNode node, ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            _contentView.RemoveChild(node, mode);
        }

        public virtual void ScrollTo(Vector2D offset)
        {
            var viewport = ViewportSize;
            // The offset is clamped per axis to the range 0 to (content minus viewport). With
            // content height 500 and viewport 200, maxY is 300, so a requested Y of 400 becomes
            // 300 and -10 becomes 0. Content smaller than the viewport gives a maximum of 0.
            float maxX = Math.Max(0, _contentSize.Width - viewport.Width);
            float maxY = Math.Max(0, _contentSize.Height - viewport.Height);
            ContentOffset = new Vector2D(Math.Min(maxX, Math.Max(0, offset.X)), Math.Min(maxY, Math.Max(0, offset.Y)));
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            var viewport = ViewportSize;
            if (_clip != null)
                _clip.RasterizerModel.Scissor = new Rectangle(0, 0, viewport.Width, viewport.Height);
            base.Update(time, transformModel, customModels);
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            base.OnTouch(e);
            if (_scrollBehaviour == null)
                return;
            var move = e as MoveEvent;
            var up = e as UpEvent;
            // A TouchEvent counts as touch-down. The touch is stored as the baseline for the next
            // delta and the behavior is told the current position.
            if (e is Evtero.Events.TouchEvent)
            {
                _previousTouch = e.Touch;
                _scrollBehaviour.Down(ContentPosition);
                if (_verticalBar != null)
                    _verticalBar.Show();
            }
            else if (_previousTouch == null)
            {
                return;
            }
            else if (move != null)
            {
                // Deltas and elapsed time are measured from the previous event, not the first one,
                // and the baseline then advances.
                _scrollBehaviour.Move(ContentPosition, move.MoveTouch.Location.X - _previousTouch.Location.X,
                    move.MoveTouch.Location.Y - _previousTouch.Location.Y, move.MoveTouch.Time - _previousTouch.Time);
                _previousTouch = move.MoveTouch;
            }
            else if (up != null || e is CancelTouchEvent)
            {
                // Up passes its final delta so the behavior can carry the motion on; Cancel passes
                // none.
                if (up != null)
                    _scrollBehaviour.Up(ContentPosition, up.UpTouch.Location.X - _previousTouch.Location.X,
                        up.UpTouch.Location.Y - _previousTouch.Location.Y, up.UpTouch.Time - _previousTouch.Time);
                else
                    _scrollBehaviour.Cancel();
                // Clearing the baseline ends the gesture, so further moves are ignored until the
                // next down.
                _previousTouch = null;
                if (_verticalBar != null)
                    _verticalBar.Hide();
            }
        }

        private void OnScrollPosition(Vector2D contentOffset)
        {
            ContentOffset = contentOffset;
        }

        private void UpdateGeometry()
        {
            var viewport = ViewportSize;
            if (_scrollBehaviour != null)
                _scrollBehaviour.SetParams(viewport, _contentSize);
            if (_verticalBar != null)
                _verticalBar.UpdateSize(viewport, _contentSize);
            // A content dimension that fits in the viewport gets offset 0; otherwise the offset is
            // capped at the overflow. For example, content 500, viewport 200 and offset 350 give
            // 300. The field is written directly, so Scroll is not raised and the bar position is
            // not refreshed here.
            float x = _contentSize.Width <= viewport.Width ? 0 : Math.Min(_contentOffset.X, _contentSize.Width - viewport.Width);
            float y = _contentSize.Height <= viewport.Height ? 0 : Math.Min(_contentOffset.Y, _contentSize.Height - viewport.Height);
            _contentOffset = new Vector2D(x, y);
            if (_contentView != null)
                _contentView.TransformModel.Position = ContentPosition;
        }
    }
}
