/*
 * Bundles the event sources for loading progress and asset-download prompts so that publishers and
 * listeners share one instance, and Dispose releases the sources it lists.
 */
using System;
using Core.Events;


namespace BRITEVEX.Shared.ApplicationLoading
{
    public class ApplicationLoadingEventAggregator : IDisposable
    {
        public readonly EventSource<ApplicationLoadingStep> UpdateLoadingProgress = new EventSource<ApplicationLoadingStep>();
		public readonly EventSource<int> ShowDownloadSize = new EventSource<int>();
	    public readonly EventSource ShowDownloadCancel = new EventSource();
		public readonly EventSource CancelAssetsDownloading = new EventSource();
		public readonly EventSource DisableCancelDownloading = new EventSource();

		public void Dispose()
        {
            UpdateLoadingProgress.Dispose();
			ShowDownloadSize.Dispose();
	        CancelAssetsDownloading.Dispose();
			DisableCancelDownloading.Dispose();
		}
	}
}
