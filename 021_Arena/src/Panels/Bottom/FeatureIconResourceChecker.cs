/*
 * Checks whether the remote assets a feature icon needs are present, then calls one of two
 * callbacks. Only SnakesAndLadders has a required asset tag, so every other icon is reported ready
 * at once. When that tag's assets are missing, Check reports not-ready and subscribes on the tag.
 * The ready callback then runs when the tagged assets arrive, unless Destroy has cancelled the
 * shared token first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Arena.Panels.Bottom
{
    public class FeatureIconResourceChecker : IFeatureIconResourceChecker
    {
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IRemoteAssetsTagHandler _assetsTagHandler;
        private readonly Dictionary<FeatureIcon, string> _resourcesForFeatures;
        
        /// <summary>
        /// One token source serves all pending tag subscriptions. Destroy cancels them all, and
        /// Dispose releases the source.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public FeatureIconResourceChecker
            (IRemoteAssetsHandler assetsHandler,
             IRemoteAssetsTagHandler assetsTagHandler)
        {
            _assetsHandler = assetsHandler;
            _assetsTagHandler = assetsTagHandler;

            _resourcesForFeatures = new Dictionary<FeatureIcon, string>
            {
                {FeatureIcon.SnakesAndLadders, "snakes_all"}
            };
        }

        public void Check(FeatureIcon featureIcon, Action onAssetsReady, Action onAssetsNotReady)
        {
            // The not-ready path needs both conditions: the icon has a registered tag, and the
            // assets for that tag are not yet available.
            if (_resourcesForFeatures.TryGetValue(featureIcon, out string icon) &&
                !_assetsHandler.IsAssetsAvailable(icon))
            {
                // Not-ready is reported before subscribing, so a caller may get not-ready now and
                // ready later for the same check.
                onAssetsNotReady();
                _assetsTagHandler.WithTag(icon).SubscribeWithCancellation(onAssetsReady, _cancellationTokenSource.Token);

                return;
            }

            onAssetsReady();
        }

        public void Destroy()
        {
            _cancellationTokenSource.Cancel();
        }

        public void Dispose()
        {
            _cancellationTokenSource.Dispose();
        }
    }
}
