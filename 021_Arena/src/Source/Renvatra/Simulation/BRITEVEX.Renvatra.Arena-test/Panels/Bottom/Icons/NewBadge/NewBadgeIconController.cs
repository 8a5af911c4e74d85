/*
 * Decides whether a feature's bottom-bar icon shows its new badge, and for how long. On start it
 * checks a segment flag, the feature's unlock level and level-map availability. If the checks
 * pass, it writes a deadline into the EndTime setting the first time it runs. After that it shows
 * the badge only while the current UTC time is before that deadline. The show duration is read
 * from dynamic config in the constructor, with a one-day default. Initialize, stop and dispose do
 * no work.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge
{
    using System;
    using DynamicConfig;
    using Evtero.Ext;
    using SYDENOR.Common;
    using SYDENOR.Common.Controllers.Infra;
    using BRITEVEX.Contracts.Segments;
    using BRITEVEX.LevelMap.API.Provider;
    using SM.Segmentation.API;

    public class NewBadgeIconController : ControllerBase
    {
        public class Parameters
        {
            public SettingProperty<long> EndTime;
            public INewBadge NewBadgeView;
            public long TimeHowMuchToShowInMinutes;
            public GameFeature Feature;
        }

        private const int DefaultTimeInMinutes = 24 * 60;
        private const byte MinUnlockLevel = 1;

        private readonly INewBadge _newBadgeView;
        private readonly SettingProperty<long> _endTime;
        private readonly long _timeHowMuchToShowInMinutes;
        private readonly GameFeature _feature;
        private readonly IUnlockFeatureChecker _featuresService;
        private readonly IFeatureProvider _featureProvider;
        private readonly ILevelMapAvailabilityProvider _levelMapAvailabilityProvider;

        public NewBadgeIconController(
            Parameters parameters,
            IDynamicConfig dynamicConfig,
            IUnlockFeatureChecker featuresService,
            IFeatureProvider featureProvider,
            ILevelMapAvailabilityProvider levelMapAvailabilityProvider)
        {
            _newBadgeView = parameters.NewBadgeView;
            _endTime = parameters.EndTime;
            var dynamicConfigTimeInMinutes = dynamicConfig.Get<long>("unlock_features:new_badge_show_duration_in_minutes");
            // A config value of 0 falls back to 1440 minutes (24 * 60, one day); a config of 120,
            // for example, keeps the badge for two hours.
            _timeHowMuchToShowInMinutes = dynamicConfigTimeInMinutes != 0 ? dynamicConfigTimeInMinutes : DefaultTimeInMinutes;
            _feature = parameters.Feature;
            _featuresService = featuresService;
            _featureProvider = featureProvider;
            _levelMapAvailabilityProvider = levelMapAvailabilityProvider;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            var unlockLevel = _featuresService.GetUnlockLevel(_feature);
            // The level-map check only runs when the segment flag is off or the unlock level is 1
            // or less. With the flag on and an unlock level of 5, it goes straight to the badge.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.LevelMapNewIndication) || unlockLevel <= MinUnlockLevel)
            {
                if (!_levelMapAvailabilityProvider.IsLevelMapAvailable)
                    return;
            }

            RefreshEndTime();
            HandleBadge();
        }

        private void RefreshEndTime()
        {
            // 0 marks an unset deadline, so only the first start writes one; later starts keep the
            // stored deadline rather than pushing it forward.
            if (_endTime.Value == 0)
            {
                // With the 1440-minute default this adds 86,400,000 ms to the current Unix time in
                // milliseconds.
                _endTime.Value = DateTime.UtcNow.ToUnixTimeTotalMilliseconds() +
                    (long)TimeSpan.FromMinutes(_timeHowMuchToShowInMinutes).TotalMilliseconds;
            }
        }

        private void HandleBadge()
        {
            // Hiding first leaves the view in a known state before the deadline check decides
            // whether to show it.
            _newBadgeView.HideNewBadge();
            if (CanShow)
            {
                _newBadgeView.ShowNewBadge();
            }
        }

        private bool CanShow => _endTime.Value.ToDateTime() > DateTime.UtcNow;

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
