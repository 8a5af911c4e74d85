/*
 * Reveals items by sliding each one horizontally from the shared centre stack to its slot, outer
 * ends first and moving inward. Configure accepts only linear settings and Initialize computes
 * left-edge slots around xCenter. ShowPresentation shows one item at a time: it unhides the item,
 * then awaits its tween move and appearance through the animation awaiter. After each item it
 * checks the stop token, so cancellation ends the reveal between items.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy.Linear
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Animation;
    using BRITEVEX.SlotoCardsV2.Common.Animation;
    using Calculation;
    using Evtero;
    using Settings;
    using Tools;
    using View;

    internal class LinearLeftRightStrategy : IMultipleItemsPresentationStrategy
    {
        private readonly IMultipleItemsPresentationCalculator _presentationCalculator;
        private readonly IMultipleItemsPresentationAnimationAwaiter _animationAwaiter;

        private MultipleItemsPresentationLinearSettings _settings;
        private IMultipleItemsPresentationItem[] _items;
        private int[] _positions;
        private int _xCenter;


        public LinearLeftRightStrategy(IMultipleItemsPresentationCalculator presentationCalculator,
            IMultipleItemsPresentationAnimationAwaiter animationAwaiter)
        {
            _presentationCalculator = presentationCalculator;
            _animationAwaiter = animationAwaiter;
        }

        public void Configure(MultipleItemsPresentationSettings settings)
        {
            _settings = settings as MultipleItemsPresentationLinearSettings;
            if (_settings == null)
            {
                throw new ArgumentException(string.Format("{0} is null or not supported.", settings));
            }
        }

        public void Initialize(IMultipleItemsPresentationItem[] items, Rectangle containerBoundingRect,
            Rectangle itemRect, int xCenter, int yCenter)
        {
            if (_settings == null)
            {
                throw new Exception("Strategy were not configured.");
            }

            if (items == null || items.Length == 0)
            {
                throw new ArgumentException(string.Format("{0} can not be null or empty.", items));
            }

            _items = items;
            _xCenter = xCenter;
            // The centre is used unshifted, because MoveAnimation moves the node's top-left and
            // the calculator already yields left edges.
            _positions = _presentationCalculator.CalculatePositions(containerBoundingRect.Width, _xCenter,
                _items.Length, itemRect.Width, _settings.ItemsOverlapFactor);
        }

        public void Deinitialize()
        {
            _items = null;
        }

        public async Task<Unit> ShowPresentation(CancellationToken stopToken)
        {
            if (_items == null)
            {
                throw new Exception("Strategy were not initialized.");
            }

            var itemsCount = _items.Length;
            var topItemViewIndex = itemsCount / 2;
            var odd = itemsCount % 2;
            for (var i = 0; i < topItemViewIndex; i++)
            {
                var indexLeft = i;
                // Five items show in the order 0, 4, 1, 3, then the middle 2 after the loop; four
                // show 0, 3, 1, 2.
                var indexRight = itemsCount - 1 - i;
                await ShowItem(indexLeft, stopToken);
                if (stopToken.IsCancellationRequested)
                {
                    return Unit.Nothing;
                }

                await ShowItem(indexRight, stopToken);
                if (stopToken.IsCancellationRequested)
                {
                    return Unit.Nothing;
                }
            }

            if (odd == 1)
            {
                await ShowItem(topItemViewIndex, stopToken);
            }

            return Unit.Nothing;
        }

        private async Task<Unit> ShowItem(int itemViewIndex, CancellationToken stopToken)
        {
            var item = _items[itemViewIndex];
            var itemPosition = _positions[itemViewIndex];
            item.Hidden = false;
            // Move and appearance are passed as factories rather than started here, so the awaiter
            // decides when they begin.
            await _animationAwaiter.AwaitAnimation(
            () => { return MoveAnimation(item, itemPosition); },
            () => { return item.Appearance(); }, _settings.AppearanceType, stopToken);
            return Unit.Nothing;
        }

        private Task<Unit> MoveAnimation(IMultipleItemsPresentationItem item, int targetPosX)
        {
            // Keeps the item's current y, so it slides only horizontally from the centre where it
            // was stacked.
            var target = new Vector2D(targetPosX, item.ItemTransformModel.PositionY);
            var animation = new MoveAnimation(item.Node);
            // Each call builds a new tween animation driven by the frame pulse; its task completes
            // when the tween stops or is cancelled.
            animation.MoveTo(target, _settings.MoveAnimationDuration);
            return animation.ObserveAnimation();
        }
    }
}
