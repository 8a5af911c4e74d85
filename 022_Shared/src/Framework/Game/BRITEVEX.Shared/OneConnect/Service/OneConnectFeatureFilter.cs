/*
 * Decides once, at construction, whether OneConnect is on for this device. It is on if the device
 * GUID is in a configured list, or if the GUID's hash code is divisible by a configured positive
 * modulus.
 */
using System.Linq;
using DynamicConfig;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared.OneConnect.Service
{
    public class OneConnectFeatureFilter
    {
        public bool IsFeatureEnabled { get; private set; }

        private string[] _featureEnabledGuids;
        private int _featureEnabledMod;
        private string _deviceIdentifier;
        private int _deviceIdentifierHash;

        public OneConnectFeatureFilter(IDynamicConfig config, IAppSettings appSettings)
        {
            _featureEnabledGuids = config.GetArrayOf<string>("oneconnect:feature_enabled_guids");
            _featureEnabledMod = config.Get<int>("oneconnect:feature_enabled_mod");
            _deviceIdentifier = appSettings.Guid.Value;
            _deviceIdentifierHash = _deviceIdentifier.GetHashCode();
            InitFeatureState();
        }

        private void InitFeatureState()
        {
            // A modulus of zero or less turns off the hash rule and avoids division by zero. A
            // negative hash still counts when the remainder is zero: hash -12 with mod 4 gives 0,
            // so the feature is on.
            IsFeatureEnabled = _featureEnabledGuids.Contains(_deviceIdentifier)
                    || (_featureEnabledMod > 0 && _deviceIdentifierHash % _featureEnabledMod == 0);
        }
    }
}
