/*
 * Bundles three historical event sources, each keyed by a package id string, for package
 * initialized, failed and canceled notifications; disposing it disposes all three.
 */
using System;
using Core.Events;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class RemoteAssetsEventAggregator : IDisposable
    {
        public readonly HistoricalEventSource<string> RemoteAssetsPackageInitialized = new HistoricalEventSource<string>();
        public readonly HistoricalEventSource<string> RemoteAssetsPackageFailed = new HistoricalEventSource<string>();
        public readonly HistoricalEventSource<string> RemoteAssetsPackageCanceled = new HistoricalEventSource<string>();

        public void Dispose()
        {
            RemoteAssetsPackageInitialized.Dispose();
            RemoteAssetsPackageFailed.Dispose();
            RemoteAssetsPackageCanceled.Dispose();
        }
    }
}
