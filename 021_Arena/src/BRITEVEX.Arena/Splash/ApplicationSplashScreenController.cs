/*
 * Drives the splash screen from application loading events. Loading steps become animated
 * progress, and the download-size, cancel-button and disable events are passed to the splash view.
 * A cancel click flows back from the view into CancelAssetsDownloading on the same aggregator. The
 * four subscriptions share one cancellation source, which is cancelled when the last control step
 * arrives or on Dispose. Show, Hide and Remove check _isShown, so repeated calls are ignored.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Events;
using Core.Utils;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Logging;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.ApplicationLoading;
using XLog;

namespace BRITEVEX.Arena.Splash
{
	public class ApplicationSplashScreenController : ISplashScreenController
	{
		public Task DrawCompletion => _drawCompletion;
		public bool IsSplashScreenShown => _isShown;
		
		/// <summary>
		/// Built from the root's FramePulsate event with a default token, so nothing in this class
		/// can cancel it.
		/// </summary>
		private readonly Task _drawCompletion;
		
		private readonly ISplashScreen _splashScreen;
		private readonly ISplashScreenBuilder _splashBuilder;
		private readonly ApplicationLoadingEventAggregator _loadingEventAggregator;
		
		private readonly ProgressAnimator _progressAnimator;
		
		private bool _isShown;
		private DateTime _lastStepTime;
		/// <summary>
		/// The highest progress animated so far. It starts at 0, so the first step worth more than
		/// zero animates.
		/// </summary>
		private float _lastStepProgress = 0f;
		private readonly CancellationTokenSource _cts;

		private static readonly Logger Log = LogManager.Default.GetLogger("ApplicationSplashScreenController");

		public ApplicationSplashScreenController(ISplashScreenBuilder splashBuilder, ControlNode root, ApplicationLoadingEventAggregator loadingEventAggregator) 
		{
			_drawCompletion = TaskUtils.FromEvent<float>(
				handler => root.FramePulse.FramePulsate += handler,
				handler => root.FramePulse.FramePulsate -= handler,
				default(CancellationToken));

			_splashBuilder = splashBuilder;
			_loadingEventAggregator = loadingEventAggregator;

			_splashScreen = _splashBuilder.GetSplashScreen();
			_splashScreen.CancelDownloadRequest += OnCancelDownload;

			// The animator starts at 0, runs on the root's frame pulse and reports interpolated
			// values to OnUpdateLoadingProgress.
			_progressAnimator = new ProgressAnimator(root.FramePulse, 0, OnUpdateLoadingProgress);

			_cts = new CancellationTokenSource();
			_loadingEventAggregator.UpdateLoadingProgress.SubscribeWithCancellation(UpdateLoadingProgress, _cts.Token);
			_loadingEventAggregator.ShowDownloadSize.SubscribeWithCancellation(ShowDownloadSize, _cts.Token);
			_loadingEventAggregator.ShowDownloadCancel.SubscribeWithCancellation(ShowCancelButton, _cts.Token);
			_loadingEventAggregator.DisableCancelDownloading.SubscribeWithCancellation(HideDownloadSize, _cts.Token);

			Log.Trace(LogCategory.Application | LogCategory.Init, $"Application loading step: {ApplicationLoadingStep.StartLoading}, progress: 0");
			_lastStepTime = DateTime.UtcNow;
		}

		private void ShowCancelButton()
		{
			_splashScreen.ShowCancelDownloadButton();
		}

		private void ShowDownloadSize(int downloadSizeMb)
		{
			_splashScreen.SetRemainingDownloadSize(downloadSizeMb);
		}

		private void OnCancelDownload()
		{
			Log.Trace(LogCategory.Application | LogCategory.Init, $"CancelDownload requested");
			// Hides the size text and the button first, then asks loading to stop the asset
			// download through the aggregator.
			HideDownloadSize();
			_loadingEventAggregator.CancelAssetsDownloading.Raise();
		}

		private void HideDownloadSize()
		{
			_splashScreen.HideCancelDownloadButton();
			_splashScreen.HideRemainingDownloadSize();
		}

		private void UpdateLoadingProgress(ApplicationLoadingStep step)
		{
			// calculate progress change by step
			float progress = ApplicationLoadingSettings.GetLoadingProgress(step);
			var stepTimeSec = (int)(DateTime.UtcNow - _lastStepTime).TotalSeconds;
			Log.Trace(LogCategory.Application | LogCategory.Init, $"Application loading step: {step}, progress: {progress}, stepTime: {stepTimeSec} sec");
			_lastStepTime = DateTime.UtcNow;
			
			// run only if progress increased
			if (progress > _lastStepProgress)
			{
				// The step time is in seconds and is multiplied by 1000 for the animator.
				_progressAnimator.Animate(progress, ApplicationLoadingSettings.GetStepAnimationTimeSec(step) * 1000);
				_lastStepProgress = progress;
			}
			
			if (ApplicationLoadingSettings.IsControlLastStep(step))
			{
				// After the final control step, no further loading events reach this controller.
				_cts.Cancel();
			}
		}

		private void OnUpdateLoadingProgress(double progressValue)
		{
			_splashScreen?.UpdateLoadingProgress(progressValue);
		}

		public void ShowSplashScreen()
		{
			if (_isShown)
			{
				return;
			}

			_splashScreen.Show();
			_isShown = true;
		}

		public void HideSplashScreen()
		{
			if (!_isShown)
			{
				return;
			}

			_splashScreen.Hide();
			_isShown = false;
		}

		public void RemoveSplashScreen()
		{
			// Removing while not shown does nothing, so after a Hide the screen is released only
			// later, through Dispose.
			if (!_isShown)
			{
				return;
			}

			_splashScreen.Remove();
			_isShown = false;
		}

		public void Dispose()
		{
			// Cancelling first stops the aggregator callbacks before the screen and the animator
			// they touch are disposed.
			_cts.Cancel();
			
			_splashScreen.DisposeIfNotNull();
			_splashBuilder.DisposeIfNotNull();
			_progressAnimator.DisposeIfNotNull();
		}
	}
}
