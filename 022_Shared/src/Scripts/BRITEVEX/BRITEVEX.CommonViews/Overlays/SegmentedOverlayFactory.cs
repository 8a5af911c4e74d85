/*
 * Shows loading overlays built from pooled LoadingIndicatorContainers and hides them in batches.
 * Show reuses an item still queued for hiding, or else takes an indicator from the pool, centres
 * it and registers it with the navigation stack. It then sets the indicator state and optional
 * text, and returns a handle. Disposing the handle queues the item and hides the whole queue, on
 * the game thread directly or through MarshalAsync. A semaphore with a count of one is held while
 * hiding, which Show and Dispose wait on, and each hide resets the one-shot text option set by
 * WithPurchaseInProcessText.
 */
namespace BRITEVEX.CommonViews.Overlays
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Core.Utils;
    using Evtero;
    using Evtero.Components;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using SYDENOR.Common.Logging;
    using SYDENOR.Common.Navigation;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.View;
    using SM.Segmentation.API;
    using SM.StaticAssetsLoadingSettings;
    using Evtero.Src.Utils;
    using Evtero.Utils;
    using Evtero.Threading;
    using XLog;

    public class SegmentedOverlayFactory : IDisposable, IOverlayFactoryWithText
    {
        /// <summary>
        /// Used as the default for WithPurchaseInProcessText and restored after every hide.
        /// </summary>
        public const int DefaultShowingTextDelay = 3000;
        private static readonly Logger Log = LogManager.Default.GetLogger("SegmentedOverlayFactory");

        /// <summary>
        /// A count of one makes the semaphore a lock taken only by HideOverlayItem. Show and
        /// Dispose merely wait until it is free.
        /// </summary>
        private const int SemaphoreInitialCount = 1;

        private readonly Game _game;
        private readonly INavigationStack _navigationStack;
        private readonly OverlaySettings _settings;
        private readonly ObjectPool<LoadingIndicatorContainer> _pool;
        /// <summary>
        /// Holds items whose handles were disposed but that have not been hidden yet. Show takes
        /// from here before creating new items.
        /// </summary>
        private readonly List<OverlayItem> _disposeList;
        private readonly SemaphoreSlim _semaphore;
        private readonly UIFactory _uiFactory;

        private IFeatureProvider _featureProvider;
        private IInnerCircleAvailableSettings _innerCircleAssetsLoadingSettings;
        private int _showingAdditionalTextDelay;
        private bool _withText;


        protected virtual OverlaySettings OverlaySettings => _settings;

        public SegmentedOverlayFactory(Game game, UIFactory uiFactory, INavigationStack navigationStack, OverlaySettings settings,
            IFeatureProvider featureProvider, IInnerCircleAvailableSettings innerCircleAvailableSettings)
        {
            _game = game;
            _navigationStack = navigationStack;
            _settings = settings;
            _pool = new ObjectPool<LoadingIndicatorContainer>(IndicatorFactory);
            _disposeList = new List<OverlayItem>();
            _semaphore = new SemaphoreSlim(SemaphoreInitialCount);
            _uiFactory = uiFactory;
            _featureProvider = featureProvider;
            _innerCircleAssetsLoadingSettings = innerCircleAvailableSettings;
        }

        public IDisposable Show(IViewContext viewContext)
        {
            // Waiting on the available handle blocks while a hide holds the semaphore, but it does
            // not take the count, so several Show calls can proceed together.
            _semaphore.AvailableWaitHandle.WaitOne(); // wait semaphore

            Guard.EnsureThread(Guard.ThreadType.GameThread);

            Log.Trace(LogCategory.UiEngine, "Show overlay with loading indicator");

            var overlayItem = GetOverlayItem(viewContext);

            // DisabledIC needs a non-null feature provider, updated features and available
            // inner-circle settings. If any of these fails, for example before features are
            // updated, the state is DefaultRock.
            var state = (_featureProvider != null && _featureProvider.IsFeaturesUpdated 
                && _innerCircleAssetsLoadingSettings.IsAvailable) 
                ? LoadingOverlayState.DisabledIC 
                : LoadingOverlayState.DefaultRock;

            overlayItem.LoadingIndicator.SetState(state);

            // The text option stays set until the next hide resets it, so every Show before then
            // also gets the text.
            if (_withText)
            {
                overlayItem.LoadingIndicator.WithText(_showingAdditionalTextDelay);
            }

            var disposable = InitDisposableSource(overlayItem);

            return disposable;
        }

        private LoadingIndicatorContainer IndicatorFactory()
        {
            return new LoadingIndicatorContainer(_game, _uiFactory);
        }

        private OverlayItem GetOverlayItem(IViewContext viewContext)
        {
            // Reusing a queued item lets a Show that comes soon after a dispose keep the same
            // indicator. A hide that runs later then no longer finds that item in the list.
            if (_disposeList.Count > 0)
            {
                var overlayItemOld = GetOverlayItemFromList(viewContext);
                return overlayItemOld;
            }

            var overlayItem = CreateOverlayItem(viewContext);
            return overlayItem;
        }

        private OverlayItem GetOverlayItemFromList(IViewContext viewContext)
        {
            var overlayItem = _disposeList[0];
            _disposeList.RemoveAt(0);
            overlayItem.ChangeViewContext(viewContext);
            return overlayItem;
        }

        private OverlayItem CreateOverlayItem(IViewContext viewContext)
        {
            var loadingIndicator = _pool.TakeOne();
            loadingIndicator.SetPosition(_game.GetCurrentProjection().GetMidpoint());
            // Registered so the navigation stack holds the indicator while it is shown;
            // HideOverlayItem unregisters it.
            _navigationStack.Register(loadingIndicator);
            return new OverlayItem(viewContext, loadingIndicator, OverlaySettings);
        }

        private IDisposable InitDisposableSource(OverlayItem item)
        {
            var disposableSource = new DisposableSource(() =>
            {
                Guard.EnsureThread(Guard.ThreadType.GameThread);
                // The item is queued first, and then the whole queue is hidden together, either at
                // once on the game thread or through MarshalAsync otherwise.
                _disposeList.Add(item);
                if (Environment.CurrentManagedThreadId == _game.Platform.GameThreadEnvironment.ManagedThreadId)
                {
                    HideOverlayItem();
                    return;
                }
                _game.Platform.GameThreadEnvironment.MarshalAsync(HideOverlayItem);
            });

            return disposableSource;
        }

        private void HideOverlayItem()
        {
            Log.Trace(LogCategory.UiEngine, "Hide overlay with loading indicator start.");

            _semaphore.Wait();

            foreach (var overlayItem in _disposeList)
            {
                overlayItem.Hide();

                // A disposed indicator is not returned to the pool, but it is still unregistered
                // below.
                if (!overlayItem.LoadingIndicator.IsDisposed)
                {
                    _pool.Return(overlayItem.LoadingIndicator);
                }
                _navigationStack.Unregister(overlayItem.LoadingIndicator);
            }

            _disposeList.Clear();
            _semaphore.Release();
            // Text settings apply until a hide and are cleared here, together with the delay.
            _withText = false;
            _showingAdditionalTextDelay = DefaultShowingTextDelay;
            Log.Trace(LogCategory.UiEngine, "Hide overlay with loading indicator end.");
        }

        public IOverlayFactoryWithText WithPurchaseInProcessText(int showingTextDelay = DefaultShowingTextDelay)
        {
            _withText = true;
            _showingAdditionalTextDelay = showingTextDelay;
            return this;
        }

        public void Dispose()
        {
            // Waits for any running hide to finish before the pool is disposed.
            _semaphore.AvailableWaitHandle.WaitOne();
            _pool.Dispose();
            // Unregisters every entry in the navigation stack, not only this factory's indicators,
            // until Last returns null.
            while (_navigationStack.Last() != null)
            {
                _navigationStack.Unregister(_navigationStack.Last());
            }
        }
    }
}
