/*
 * Adds horizontal edge-pull detection to a bounceable scroll area. On each Scroll event it
 * compares the content offset's X with thresholds taken as fractions of the content width. It
 * raises PulledLeft or PulledRight and latches a flag until the offset comes back. Down and Up
 * record the offset at release, so that pulls reached only by momentum after release can be
 * filtered out.
 */
using System;
using Evtero;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Arena.FriendScoreboard
{
    /// <summary>
    /// Fires pull events PulledLeft/PulledRight only once until position is returned within the return threshold
    /// </summary>
    public class ScrollAreaHorizontalPullBehavior : BounceableScrollBehavior
    {
        private readonly ScrollAreaNode _scrollArea;
        private float _pullThresholdRatio;
        private float _returnThresholdRatio;

        /// <summary>
        /// Recomputed on every read and truncated to int: a ratio of 0.1 on content 800 wide gives
        /// 80 pixels.
        /// </summary>
        private int PullThreshold => (int) (_pullThresholdRatio*_scrollArea.ContentSize.Width);
        private int ReturnThreshold => (int) (_returnThresholdRatio*_scrollArea.ContentSize.Width);
        /// <summary>
        /// Offset at the last release; null while the finger is down.
        /// </summary>
        private float? _upContentOffset;

        public event Action PulledLeft = () => { };
        public event Action PulledRight = () => { };
        private bool _firedRight = false;
        private bool _firedLeft = false;


        public ScrollAreaHorizontalPullBehavior(ScrollAreaNode scrollArea, float pullThresholdRatio, float returnThresholdRatio) 
            : base(scrollArea.FramePulse)
        {
            _scrollArea = scrollArea;
            _pullThresholdRatio = pullThresholdRatio;
            _returnThresholdRatio = returnThresholdRatio;
            _scrollArea.Scroll += OnScrolled;
        }

        public override void Down(Vector2D position)
        {
            base.Down(position);
            _upContentOffset = null;
        }

        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
            base.Up(position, dx, dy, dt);
            _upContentOffset = _scrollArea.ContentOffset.X;
        }

        #region Public properties

        public float PullThresholdRatio
        {
            get { return _pullThresholdRatio; }
            set { _pullThresholdRatio = value; }
        }
        public float ReturnThresholdRatio
        {
            get { return _returnThresholdRatio; }
            set { _returnThresholdRatio = value; }
        }

        #endregion

        private void OnScrolled(Vector2D contentOffset)
        {

            // The right pull is rearmed once X rises above minus the return threshold, for example
            // above -40.
            if (contentOffset.X > -ReturnThreshold)
            {
                _firedRight = false;
            }

            // With content 800, viewport 400 and return threshold 40, this holds while X is below
            // 440, which rearms the left pull.
            if (_scrollArea.ContentSize.Width - contentOffset.X > _scrollArea.ViewportSize.Width - ReturnThreshold)
            {
                _firedLeft = false;
            }

            // With pull threshold 80, this fires when X exceeds 480; because it is checked first,
            // it wins over a right pull when both would hold.
            if (_scrollArea.ContentSize.Width - contentOffset.X <
                _scrollArea.ViewportSize.Width - PullThreshold)
            {
                //Ignore Left-Pull if dragging was too far from Up-Position
                if (_upContentOffset.HasValue && (contentOffset.X - _upContentOffset.Value) > PullThreshold)
                {
                    // Example: released at X 400, momentum that reaches 490 passes 480 but is 90
                    // past the release point, more than 80, so no event fires.
                    return;
                }

                if (!_firedLeft)
                {
                    PulledLeft();
                    _firedLeft = true;
                }
            }
            else if (contentOffset.X < -PullThreshold)
            {
                //Ignore Right-Pull if dragging was too far from Up-Position
                if (_upContentOffset.HasValue && (_upContentOffset.Value - contentOffset.X) > PullThreshold)
                {
                    return;
                }

                if (!_firedRight)
                {
                    PulledRight();
                    _firedRight = true;
                }
            }
        }
    }
}
