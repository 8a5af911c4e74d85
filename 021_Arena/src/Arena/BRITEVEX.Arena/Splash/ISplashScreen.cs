/*
 * Disposable splash screen with show, hide and remove calls, progress as a double, remaining
 * download size in megabytes, cancel button controls and a CancelDownloadRequest event.
 */
namespace BRITEVEX.Arena.Splash
{
    using System;

    public interface ISplashScreen : IDisposable
    {
        event Action CancelDownloadRequest;

        void Show();

        void Hide();

        void Remove();

        void UpdateLoadingProgress(double progressValue);

        void SetRemainingDownloadSize(int remainingMb);

        void ShowCancelDownloadButton();

        void HideCancelDownloadButton();

        void HideRemainingDownloadSize();
    }
}
