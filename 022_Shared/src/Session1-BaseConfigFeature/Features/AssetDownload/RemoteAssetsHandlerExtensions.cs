/*
 * Extension methods layered over IRemoteAssetsHandler.Wait and RequestResources. They add
 * cancellation, timeouts and a loading overlay. Cancellation and timeout surface as a false result
 * rather than an exception. The RequestAndWait overloads fill in DefaultDownloadTimeout and
 * forceReload = false, skip all work when the tag is already available, request the tag's
 * resources, and then wait with a timeout. Some overloads also show an overlay while waiting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RemoteResources;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public static class RemoteAssetsHandlerExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAssetsHandlerExtensions");

        public static async Task<bool> WaitWithCancellation(this IRemoteAssetsHandler assetsHandler, string tag,
            CancellationToken token)
        {
            try
            {
                // The cancellation wrapper is applied only when the token can actually be
                // cancelled. With CancellationToken.None the plain Wait task is awaited.
                return await assetsHandler.Wait(tag).WithCancellationIf(token, token.CanBeCanceled);
            }
            catch (OperationCanceledException)
            {
                // OperationCanceledException and TimeoutException both become false, so callers
                // cannot tell a timeout from a cancellation by the result.
                Log.Debug("Operation was cancelled by token for tag: " + tag);
                return false;
            }
            catch (TimeoutException)
            {
                Log.Debug("Operation was cancelled by timeout for tag: " + tag);
                return false;
            }
        }

        public static async Task<bool> WaitWithCancellationWithTimeout(this IRemoteAssetsHandler assetsHandler,
            string tag,
            CancellationToken token, int timeoutSec)
        {
            // The caller's token and a timer are linked, and whichever fires first cancels the
            // wait. For example, timeoutSec 30 cancels after 30 seconds, and WaitWithCancellation
            // then returns false.
            var timeoutCts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSec));
            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutCts.Token))
            {
                return await assetsHandler.WaitWithCancellation(tag, linkedCts.Token);
            }
        }

        public static async Task<bool> WaitWithOverlay(this IRemoteAssetsHandler assetsHandler, string tag,
            CancellationToken token,
            IViewContext viewContext, IOverlayFactory overlayFactory)
        {
            // When the assets are already available, the wait returns without showing an overlay.
            if (assetsHandler.IsAssetsAvailable(tag))
            {
                return true;
            }

            // The overlay handle is disposed when the wait finishes, returns false, or throws.
            using (overlayFactory.Show(viewContext))
            {
                return await assetsHandler.WaitWithCancellation(tag, token);
            }
        }

        public static async Task<bool> WaitWithOverlayWithTimeout(this IRemoteAssetsHandler assetsHandler, string tag,
            CancellationToken token, IViewContext viewContext, IOverlayFactory overlayFactory, int timeoutSec)
        {
            if (assetsHandler.IsAssetsAvailable(tag))
            {
                return true;
            }

            using (overlayFactory.Show(viewContext))
            {
                return await assetsHandler.WaitWithCancellationWithTimeout(tag, token, timeoutSec);
            }
        }

        public static Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token)
        {
            return assetsHandler.RequestAndWait(tag, token, assetsHandler.DefaultDownloadTimeout);
        }

        public static Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token, int timeoutSec)
        {
            return assetsHandler.RequestAndWait(tag, token, timeoutSec, false);
        }
        
        public static Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token, bool forceReload)
        {
            return assetsHandler.RequestAndWait(tag, token, assetsHandler.DefaultDownloadTimeout, forceReload);
        }

        /// <summary>
        /// forceReload skips the availability shortcut, so the request is always sent and
        /// re-downloads already downloaded packages.
        /// </summary>
        public static Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token, int timeoutSec, bool forceReload)
        {
            if (!forceReload && assetsHandler.IsAssetsAvailable(tag))
            {
                return Task.FromResult(true);
            }

            assetsHandler.RequestResources(tag, forceReload);

            return assetsHandler.WaitWithCancellationWithTimeout(tag, token, timeoutSec);
        }

        public static Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token,
            IViewContext viewContext, IOverlayFactory overlayFactory)
        {
            if (assetsHandler.IsAssetsAvailable(tag))
            {
                return Task.FromResult(true);
            }

            assetsHandler.RequestResources(tag);

            return assetsHandler.WaitWithOverlayWithTimeout(tag, token, viewContext, overlayFactory,
                assetsHandler.DefaultDownloadTimeout);
        }

        /// <summary>
        /// Takes a different overlay factory type and inlines the same flow: request, show overlay,
        /// then wait with DefaultDownloadTimeout.
        /// </summary>
        public static async Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token,
            IViewContext viewContext, BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory overlayFactory)
        {
            if (assetsHandler.IsAssetsAvailable(tag))
            {
                return true;
            }

            assetsHandler.RequestResources(tag);

            using (overlayFactory.Show(viewContext))
            {
                return await assetsHandler.WaitWithCancellationWithTimeout(tag, token,
                    assetsHandler.DefaultDownloadTimeout);
            }
        }

        public static Task<bool> RequestAndWait(this IRemoteAssetsHandler assetsHandler,
            string tag, CancellationToken token,
            IViewContext viewContext, IOverlayFactory overlayFactory, int timeoutSec)
        {
            if (assetsHandler.IsAssetsAvailable(tag))
            {
                return Task.FromResult(true);
            }

            assetsHandler.RequestResources(tag);

            return assetsHandler.WaitWithOverlayWithTimeout(tag, token, viewContext, overlayFactory, timeoutSec);
        }
    }
}
