/*
 * Splash screen view: its scene node, progress updates, a cancel download button with a click
 * event, and the remaining download size text given in megabytes.
 */
namespace BRITEVEX.Arena.Splash
{
    using System;

    using Evtero.Scene.V3;

    public interface ISplashScreenView
    {
        event Action CancelButtonClicked;

        AbstractNode AsNode { get; }

        void UpdateProgress(double progressValue);

        void ShowCancelDownloadButton();

        void ShowRemainingDownloadSizeText(int megabytes);

        void HideCancelDownloadButton();

        void HideRemainingDownloadSizeText();
    }
}
