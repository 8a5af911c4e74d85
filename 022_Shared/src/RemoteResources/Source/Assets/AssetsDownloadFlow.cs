/*
 * Hands remote asset packages to the download scheduler in stages. At Start, packages with an
 * empty segmentation profile are scheduled at once, and each later FeaturesReady event schedules
 * those whose profile overlaps the received one. A package leaves the pending dictionary when it
 * is scheduled, so it is scheduled at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using SM.Segmentation.API;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class AssetsDownloadFlow : IDisposable
    {
        private readonly AssetsDownloadScheduler _assetsScheduler;
		private readonly IEventBusSubscriber _eventBus;
		private IDisposable _eventSubscription;
        private Dictionary<string, Model.RemoteAssetsPackage> _packages;

		public AssetsDownloadFlow(AssetsDownloadScheduler assetsScheduler, IEventBusSubscriber eventBus)
        {
            _assetsScheduler = assetsScheduler;
            _eventBus = eventBus;
        }

        public void Dispose()
		{
			_eventSubscription?.Dispose();
		}

		public bool EligibleForDownload(string id)
		{
			// Start must run first, since _packages is null until then; returns true once a
			// package has been scheduled, and also for an unknown id.
			return !_packages.ContainsKey(id);
		}

        public void Start(IEnumerable<Model.RemoteAssetsPackage> packages)
        {
            _packages = packages.ToDictionary(p => p.BundleId, p => p);

        	_eventSubscription = _eventBus.Subscribe<SegmentationProfile>(
        		"General",
        		"FeaturesReady",
        		OnFeaturesUpdated);

        	SchedulePackages(p => SegmentationProfile.Empty.Equals(p.Value.SegmentationProfile));
        }

		private void OnFeaturesUpdated(SegmentationProfile profile)
		{
			SchedulePackages(p => profile.Overlaps(p.Value.SegmentationProfile));
		}

		private void SchedulePackages(Func<KeyValuePair<string, Model.RemoteAssetsPackage>, bool> predicate)
		{
			// ToArray takes a snapshot so the removals below don't modify the dictionary while it
			// is being enumerated.
			var eligible = _packages.Where(predicate).ToArray();
			foreach (var p in eligible)
			{
				_packages.Remove(p.Key);
			}
			_assetsScheduler.Schedule(eligible.Select(p => p.Value));
		}
	}
}
