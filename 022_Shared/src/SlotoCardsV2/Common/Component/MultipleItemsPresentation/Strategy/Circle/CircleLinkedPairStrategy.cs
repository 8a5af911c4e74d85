/*
 * Reveals items along a circular arc, fanning out from the middle. Configure accepts only circle
 * settings; Initialize derives the radius, the circle's y centre and each item's target x.
 * ShowPresentation shows an odd count's middle item from the top of the circle, then pairs that
 * start on their inner neighbour's pose and circle out together. The stop token is checked here
 * only after each step.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy.Circle
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Animation;
    using BRITEVEX.SlotoCardsV2.Common.Animation;
    using Calculation;
    using Evtero;
    using Settings;
    using XLog;
    using Tools;
    using View;

    internal class CircleLinkedPairStrategy : IMultipleItemsPresentationStrategy
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CircleLinkedPairStrategy));
        private readonly IMultipleItemsPresentationCalculator _presentationCalculator;
        private readonly IMultipleItemsPresentationAnimationAwaiter _animationAwaiter;

        private MultipleItemsPresentationCircleSettings _settings;
        private int _xCenter;
        private int _yCenter;
        private int _radius;
        private int _anumationYCenter;
        private int[] _positions;
        private IMultipleItemsPresentationItem[] _items;


        public CircleLinkedPairStrategy(IMultipleItemsPresentationCalculator presentationCalculator,
            IMultipleItemsPresentationAnimationAwaiter animationAwaiter)
        {
            _presentationCalculator = presentationCalculator;
            _animationAwaiter = animationAwaiter;
        }

        public void Configure(MultipleItemsPresentationSettings settings)
        {
            _settings = settings as MultipleItemsPresentationCircleSettings;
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
            _yCenter = yCenter;
            // Radius and animation y centre use the same formula, which puts the circle's top at
            // the container's top.
            _radius = _presentationCalculator.CalculateRadius(containerBoundingRect, itemRect, _settings.RadiusCoefficient);
            _anumationYCenter = _presentationCalculator.CalculateCircleAnimationYCenter(containerBoundingRect, itemRect, _settings.RadiusCoefficient);
            // Calculator positions are left edges, while CircleAnimation's x is the circle point
            // at the node's middle; shifting by half the item width turns them into middle x
            // values, so an odd row's middle item targets xCenter.
            var offsetByAngle = _xCenter + itemRect.Width/2;
            _positions = _presentationCalculator.CalculatePositions(containerBoundingRect.Width, offsetByAngle,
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
            var topItemViewIndex = itemsCount/2;
            var odd = itemsCount % 2;
            if (odd == 1)
            {
                await ShowItemLinkedTo(topItemViewIndex, -1, _anumationYCenter, _radius, stopToken);
                if (stopToken.IsCancellationRequested)
                {
                    return Unit.Nothing;
                }
            }
            for (var i = 0; i < topItemViewIndex; ++i)
            {
                var indexLeft = topItemViewIndex - i - 1;
                // Five items: 2 alone, then 1 and 3 linked to 2, then 0 and 4 linked to 1 and 3.
                // Four items: 1 linked to 2 and 2 linked to 1, then 0 to 1 and 3 to 2.
                var indexRight = topItemViewIndex + i + odd;
                var itemLeftTask = ShowItemLinkedTo(indexLeft, indexLeft + 1, _anumationYCenter, _radius, stopToken);
                var itemRightTask = ShowItemLinkedTo(indexRight, indexRight - 1, _anumationYCenter, _radius, stopToken);
                // Each pair animates at once; the next pair waits for both, then copies their
                // poses.
                await Task.WhenAll(itemLeftTask, itemRightTask);
                if (stopToken.IsCancellationRequested)
                {
                    return Unit.Nothing;
                }
            }
            return Unit.Nothing;
        }


        private async Task<Unit> ShowItemLinkedTo(int itemViewIndex, int linkedToIndex, int anumationYCenter, int radius, CancellationToken stopToken)
        {
            var item = _items[itemViewIndex];
            var itemPosition = _positions[itemViewIndex];
            // Unlinked items start at the circle's top: x at xCenter, angle zero.
            var xPosInitial = _xCenter;
            var initialAngle = 0f;
            if (linkedToIndex >= 0)
            {
                var linkedToItem = _items[linkedToIndex];
                // The item is placed on the linked item's pose, so it appears to slide out from
                // behind it.
                item.ItemTransformModel.Position = new Vector2D(linkedToItem.ItemTransformModel.PositionX, linkedToItem.ItemTransformModel.PositionY);
                item.ItemTransformModel.Angle = linkedToItem.ItemTransformModel.Angle;
                xPosInitial = _positions[linkedToIndex];
                // CircleAnimation sets the node angle to minus the circle angle, so negating
                // recovers the angle to continue from.
                initialAngle = -linkedToItem.ItemTransformModel.AngleInRadians;
            }
            item.Hidden = false;
            // Move and appearance are passed as factories rather than started here, so the awaiter
            // decides when they begin.
            await _animationAwaiter.AwaitAnimation(
                () => { return MoveAnimation(item, itemPosition, xPosInitial, initialAngle, _xCenter, anumationYCenter, radius); },
                () => { return item.Appearance(); }, _settings.AppearanceType, stopToken);
            return Unit.Nothing;
        }

        private Task<Unit> MoveAnimation(IMultipleItemsPresentationItem item, int targetPosX, int xPosInitial,
            double angleInitial, int xCenter, int yCenter, int radius)
        {
            // A new animation per move; it subscribes to the frame pulse and its task completes
            // once x reaches the target.
            var animation = new CircleAnimation(item.Node, xPosInitial, angleInitial, xCenter, yCenter, radius, _settings.MoveAnimationSpeed);
            animation.MoveTo(targetPosX);
            return animation.ObserveAnimation();
        }
    }
}
