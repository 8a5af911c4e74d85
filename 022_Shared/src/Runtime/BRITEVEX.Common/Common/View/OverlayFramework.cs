/*
 * Provides two overlay helpers. Overlay shows an overlay from a factory at most once and hides it
 * by disposing the token the factory returned. ScheduledOverlay wraps an IOverlay and shows it
 * after a delay, unless Hide runs first. ScheduledOverlay's cancellation token source doubles as
 * its scheduled flag, so repeated ShowWithDelay calls before Hide schedule nothing new.
 */
using SYDENOR.Common.UI;
using System;
using System.Threading;

namespace SYDENOR.Common.View
{
    public class Overlay : IOverlay
    {
        private readonly IViewContext _viewContext;
        private readonly IOverlayFactory _overlayFactory;

        private IDisposable _overlayToken;

        public Overlay(IOverlayFactory overlayFactory, IViewContext viewContext)
        {
            _overlayFactory = overlayFactory;
            _viewContext = viewContext;
        }

        public void ShowOverlay()
        {
            // The non-null token marks the overlay as shown, so repeated calls do not stack
            // overlays.
            if (_overlayToken == null)
                _overlayToken = _overlayFactory.Show(_viewContext);
        }

        public void HideOverlay()
        {
            _overlayToken?.Dispose();
            _overlayToken = null;
        }

        public void Dispose()
        {
            HideOverlay();
        }
    }

    public class ScheduledOverlay : IScheduledOverlay
    {
        private readonly IOverlay _overlay;
        private readonly Time.IDelayWrapper _delayWrapper;

        private CancellationTokenSource _cancellationTokenSource;

        public ScheduledOverlay(IOverlay overlay, Time.IDelayWrapper delayWrapper)
        {
            _overlay = overlay;
            _delayWrapper = delayWrapper;
        }

        public void ShowWithDelay(int delay)
        {
            // After Hide clears the source, a new call schedules again.
            if (_cancellationTokenSource == null)
            {
                _cancellationTokenSource = new CancellationTokenSource();

                _delayWrapper.Delay(delay).Then(() =>
                {
                    _overlay.ShowOverlay();
                }, _cancellationTokenSource.Token);
            }
        }

        public void Hide()
        {
            // Cancels the token given to the pending delayed show. It then hides the overlay
            // anyway, in case the delay already completed and showed it.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
            _overlay?.HideOverlay();
        }

        public void Dispose()
        {
            Hide();
        }
    }
}
