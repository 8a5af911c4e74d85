/*
 * Runs a multi-item presentation through a strategy in a fixed order: Configure obtains the
 * strategy for the settings, Initialize stacks every item hidden at the container centre and hands
 * the layout to the strategy, and ShowPresentation runs the strategy's reveal. Calling Initialize
 * before Configure, or ShowPresentation before Initialize, throws. Deinitialize clears the items
 * here and in the strategy. Dispose cancels the token passed to every reveal and then
 * deinitializes.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Animation
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Calculation;
    using Evtero;
    using Evtero.Common.Animation;
    using Strategy;
    using Settings;
    using Tools;
    using View;

    internal class MultipleItemsPresentationAnimation : IMultipleItemsPresentationAnimation, IDisposable
    {
        private readonly IMultipleItemsPresentationStrategyFactory _presentationStrategyFactory;
        private readonly IMultipleItemsPresentationCalculator _presentationCalculator;
        private CancellationTokenSource _disposeToken;

        private IMultipleItemsPresentationStrategy _presentationStrategy;
        private IMultipleItemsPresentationItem[] _items;

        public MultipleItemsPresentationAnimation(IMultipleItemsPresentationStrategyFactory presentationStrategyFactory,
            IMultipleItemsPresentationCalculator presentationCalculator)
        {
            _presentationStrategyFactory = presentationStrategyFactory;
            _presentationCalculator = presentationCalculator;
            _disposeToken = new CancellationTokenSource();
        }

        public void Dispose()
        {
            _disposeToken.Cancel();
            _disposeToken.Dispose();
            Deinitialize();
        }

        public void Configure(MultipleItemsPresentationSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentException(string.Format("{0} can not be null.", settings));
            }
            // A later Configure replaces the strategy; Initialize must then run again on the new
            // one.
            _presentationStrategy = _presentationStrategyFactory.CreatePresentationStrategy(settings);
        }

        public void Initialize(IMultipleItemsPresentationItem[] items, Rectangle containerBoundingRect)
        {
            if (_presentationStrategy == null)
            {
                throw new Exception("Strategy were not configured.");
            }
            _items = items;
            // The centre is relative to the container, half its width and height, ignoring its own
            // X and Y: a 600×400 container gives (300, 200).
            var xCenter = _presentationCalculator.CalculateXCenter(containerBoundingRect);
            var yCenter = _presentationCalculator.CalculateYCenter(containerBoundingRect);
            var centerItemsXPos = new Vector2D(xCenter, yCenter);
            Rectangle itemRect = Rectangle.Empty;
            var itemsCount = items.Length;
            for (var index = 0; index < itemsCount; index++)
            {
                var item = items[index];
                ConfigureItem(item, index, itemsCount, centerItemsXPos);
                // The first item with a non-empty rectangle sets the one item size the strategy
                // uses for all items.
                if (itemRect.IsEmpty)
                {
                    itemRect = item.ItemBoundingRect;
                }
            }
            _presentationStrategy.Initialize(items, containerBoundingRect, itemRect, xCenter, yCenter);
        }

        public void Deinitialize()
        {
            _presentationStrategy?.Deinitialize();
            _items = null;
        }

        public async Task<Unit> ShowPresentation()
        {
            if (_items == null)
            {
                throw new Exception("Strategy were not initialized.");
            }
            await _presentationStrategy.ShowPresentation(_disposeToken.Token);
            return Unit.Nothing;
        }

        private void ConfigureItem(IMultipleItemsPresentationItem item, int index, int itemsCount,
            Vector2D anchorItemPosition)
        {
            // Items nearer the middle get larger draw orders: five items get 1, 2, 3, 2, 1 and
            // four get 1, 2, 2, 1.
            var drawOrder = _presentationCalculator.CalculateDrawOrder(index, itemsCount);
            item.Hidden = true;
            // Position is the item's top-left, so subtracting half its size centres the item on
            // the anchor.
            item.ItemTransformModel.Position = new Vector2D(anchorItemPosition.X - item.ItemBoundingRect.Width/2,
                anchorItemPosition.Y - item.ItemBoundingRect.Height/2);
            item.DrawOrder = drawOrder;
        }
    }
}
