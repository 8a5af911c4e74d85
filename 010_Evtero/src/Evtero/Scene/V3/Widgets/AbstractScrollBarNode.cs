/*
 * Scroll bar thumb whose length follows the visible fraction of the content and which moves along
 * its track as the content scrolls. UpdateSize stores the viewport and content sizes and
 * recomputes the bar length, its travel distance and the factor that maps content offset to bar
 * offset. UpdatePosition applies that factor relative to the bar's first recorded position. The
 * track is the parent's bounding rectangle, or the bar's own rectangle when it has no parent.
 * Style controls visibility: always visible after Initialize, shown and hidden on request for
 * AutoHide, or shown only while the content exceeds the viewport for DependsContent.
 */
using System;
using Evtero.SceneV2.Widgets;
using Direction = Evtero.SceneV2.Widgets.Direction;

namespace Evtero.Scene.V3.Widgets
{
    public abstract class AbstractScrollBarNode : ControlNode, IScrollBar
    {
        /// <summary>
        /// Static, so it is shared by every scroll bar; it is the lowest proportional length in
        /// pixels whenever the content length is positive.
        /// </summary>
        public static int MinimalBarSize = 10;

        private Direction? _direction;
        private Size _viewPortSize;
        private Size _contentSize;
        private Vector2D _startPosition;
        /// <summary>
        /// The start position is captured once, at Initialize or at the first UpdatePosition,
        /// whichever comes first; later moves of the node do not change it.
        /// </summary>
        private bool _startPositionTaken;
        private float _factor;
        private float _distance;
        private float _margin;

        protected AbstractScrollBarNode(Game game) : base(game)
        {
        }

        protected AbstractScrollBarNode(Game game, Direction direction) : base(game)
        {
            _direction = direction;
        }

        public event Action<AbstractScrollBarNode> VisibleChanged;

        public ScrollBarStyle Style { get; set; }

        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                if (base.Visible == value)
                    return;
                base.Visible = value;
                if (VisibleChanged != null)
                    VisibleChanged(this);
            }
        }

        public override bool Hidden
        {
            get { return base.Hidden; }
            // Routed through Visible, so hiding or showing also raises VisibleChanged.
            set { Visible = !value; }
        }

        public Direction Direction
        {
            // Without an explicit direction, it is recomputed on every read from the current
            // track, and a square track counts as horizontal.
            get { return _direction ?? DirectionOfTrack(); }
            set { _direction = value; }
        }

        public float Margin
        {
            get { return _margin; }
            set
            {
                _margin = value;
                UpdateScrollBarParams();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            TakeStartPosition();
            if (Style == ScrollBarStyle.AlwaysVisible)
            {
                Visible = true;
            }
        }

        public void Show()
        {
            if (Style == ScrollBarStyle.AutoHide && HasScrollingContent())
            {
                Visible = true;
            }
        }

        public void Hide()
        {
            if (Style == ScrollBarStyle.AutoHide)
            {
                Visible = false;
            }
        }

        public void UpdateSize(Size viewPortSize, Size contentSize)
        {
            _viewPortSize = viewPortSize;
            _contentSize = contentSize;
            UpdateScrollBarParams();
            if (Style == ScrollBarStyle.DependsContent)
            {
                Visible = HasScrollingContent();
            }
        }

        public void UpdatePosition(Vector2D contentPosition)
        {
            TakeStartPosition();
            bool isHorizontal = Direction == Direction.Horizontal;
            var position = TransformModel.Position;

            // Example: with _factor 0.5 and contentPosition.X -100, x is _startPosition.X + 50,
            // which is then clamped to between the start and the start plus _distance.
            float x = isHorizontal ? -contentPosition.X * _factor + _startPosition.X : position.X;
            float y = isHorizontal ? position.Y : -contentPosition.Y * _factor + _startPosition.Y;

            if (isHorizontal)
                x = MathHelper.Clamp(x, _startPosition.X, _startPosition.X + _distance);
            else
                y = MathHelper.Clamp(y, _startPosition.Y, _startPosition.Y + _distance);

            TransformModel.Position = new Vector2D(x, y);
        }

        private void TakeStartPosition()
        {
            if (_startPositionTaken)
                return;
            _startPosition = TransformModel.Position;
            _startPositionTaken = true;
        }

        private bool HasScrollingContent()
        {
            bool isHorizontal = Direction == Direction.Horizontal;
            int viewPortLength = isHorizontal ? _viewPortSize.Width : _viewPortSize.Height;
            int contentLength = isHorizontal ? _contentSize.Width : _contentSize.Height;
            return contentLength > viewPortLength;
        }

        private Size TrackSize()
        {
            var track = Parent != null ? Parent.BoundingRect : BoundingRect;
            return new Size(track.Width, track.Height);
        }

        private Direction DirectionOfTrack()
        {
            var track = TrackSize();
            return track.Width >= track.Height ? Direction.Horizontal : Direction.Vertical;
        }

        private void UpdateScrollBarParams()
        {
            bool isHorizontal = Direction == Direction.Horizontal;
            var track = TrackSize();
            int trackLength = isHorizontal ? track.Width : track.Height;
            int contentLength = isHorizontal ? _contentSize.Width : _contentSize.Height;
            int viewPortLength = isHorizontal ? _viewPortSize.Width : _viewPortSize.Height;

            // Example: track 200, viewport 100, content 400 gives 0.25 * 200 = 50. Content no
            // longer than the viewport caps the ratio at 1, giving the full track, and content
            // length 0 also gives the full track.
            float partSize = contentLength > 0
                ? Math.Max(MinimalBarSize, Math.Min(1f, (float)viewPortLength / contentLength) * trackLength)
                : trackLength;

            // Subclass hook that can replace the proportional length, given the bar's current
            // length along the scroll axis.
            partSize = BarLength(partSize, isHorizontal ? BoundingRect.Width : BoundingRect.Height);

            // Continuing the example: 200 - 0 - 50 = 150 of travel, and _factor = 150 / (400 -
            // 100) = 0.5; without scrollable content the factor is 0, so the bar stays at its
            // start.
            _distance = Math.Max(0, trackLength - Margin - partSize);
            _factor = contentLength > viewPortLength ? _distance / (contentLength - viewPortLength) : 0;

            var rect = BoundingRect;
            if (isHorizontal)
                rect.Width = (int)partSize;
            else
                rect.Height = (int)partSize;
            // Only the length along the scroll axis changes, truncated to an int; the other side
            // keeps its size.
            BoundingRect = rect;
            // The hook receives the float length before truncation.
            OnBarLengthChanged(partSize);
        }

        protected virtual float BarLength(float proportionalLength, float currentLength)
        {
            return proportionalLength;
        }

        protected virtual void OnBarLengthChanged(float length)
        {
        }
    }
}
