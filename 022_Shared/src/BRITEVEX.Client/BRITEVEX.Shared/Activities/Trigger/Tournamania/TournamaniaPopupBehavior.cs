/*
 * Decides whether to run a caller-supplied rule display. The config flag and the device platform
 * are read once, in the constructor, so each later call only checks two cached booleans.
 */
namespace BRITEVEX.Shared.Tournamania {
    using SYDENOR.Common.Env;
    using DynamicConfig;
    using BRITEVEX.Shared.Common;
    using System;

    public class TournamaniaPopupBehavior {
        readonly bool _isShowAppleRules;
        readonly bool _isIos;

        public TournamaniaPopupBehavior(IDynamicConfig dynamicConfig, IDeviceInfo deviceInfo) {
            _isShowAppleRules = dynamicConfig.Get<bool>("tournamania:show_apple_rules");
            _isIos = deviceInfo.PlatformType == PlatformType.IOS;
        }

        /// <summary>
        /// The callback runs only when the device is iOS and the flag is true. In every other case
        /// nothing happens and the callback is never invoked.
        /// </summary>
        public void DisplayIosCaution(Action showRule) {
            if (_isIos && _isShowAppleRules) {
                showRule();
            }
        }
    }
}
