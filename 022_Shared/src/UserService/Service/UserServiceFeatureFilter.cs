/*
 * Decides once, at construction, whether the user service feature is on for this device. It uses
 * two dynamic config values: a list of device Guids that are always enabled and a rollout
 * percentage.
 */
using DynamicConfig;
using BRITEVEX.Contracts.Settings;
using System;
using System.Linq;

namespace BRITEVEX.Shared.UserService.Service
{
    public class UserServiceFeatureFilter
    {
        private readonly string[] _enabledGuids;
        private readonly int _enabledPercentage;

        private readonly string _deviceIdentifier;
        private readonly int _deviceIdentifierHash;

        public bool IsFeatureEnabled { get; private set; }

        public UserServiceFeatureFilter(IDynamicConfig config, IAppSettings appSettings)
        {
            _enabledGuids = config.GetArrayOf<string>("user_service:feature_enabled_guids");
            _enabledPercentage = config.Get<int>("user_service:feature_enabled_percentage");
            _deviceIdentifier = appSettings.Guid.Value;
            _deviceIdentifierHash = _deviceIdentifier.GetHashCode();
            Initialize();
        }

        private void Initialize()
        {
            // The Guid's hash picks a bucket from 0 to 99. For example, hash -1234 gives -34 and
            // then 34, so the device is enabled once the percentage is 35 or more. A percentage of
            // 0 enables only the listed Guids.
            int percentage = Math.Abs(_deviceIdentifierHash % 100);
            IsFeatureEnabled = _enabledGuids.Contains(_deviceIdentifier) || _enabledPercentage > 0 && percentage < _enabledPercentage;
        }
    }
}
