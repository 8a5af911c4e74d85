/*
 * Holds the in-app switches. The two video flags are read once from dynamic config at
 * construction, the update-from-assets feature check runs on each read, and a counter tracks how
 * many cycles have been shown.
 */
using SM.Segmentation.API;
using DynamicConfig;

namespace BRITEVEX.Shared.InApp
{
	public class InAppsSettings
	{
		private readonly IFeatureProvider _featureProvider;

		public readonly bool IsVideoInAppsEnabled;
		public readonly bool IsVideoControlsEnabled;
		private int _shownCyclesCount;

		public InAppsSettings(IDynamicConfig dynamicConfig, IFeatureProvider featureProvider)
		{
			_featureProvider = featureProvider;
			IsVideoInAppsEnabled = dynamicConfig.Get<bool>("in_apps:video_in_apps_enabled");
			IsVideoControlsEnabled = dynamicConfig.Get<bool>("in_apps:video_controls_enabled");
		}

		public bool IsLoginInAppsShown
		{
			// True only after exactly one MarkCycleShown call; for example, 0 or 2 calls give
			// false.
			get { return _shownCyclesCount == 1; }
		}

		public bool IsUpdateDataFromAssetsEnabled => _featureProvider.IsFeatureIdEnabled(GameFeatureString.InAppUpdateFromAssets);

		public void MarkCycleShown()
		{
			_shownCyclesCount++;
		}
	}
}
