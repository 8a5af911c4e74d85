/*
 * Creates SlotContext instances and reads the facelift flag from the feature provider's segment
 * check on each Create call.
 */
using SM.Segmentation.API;
using SYDENOR.Common.Settings;
using SYDENOR.Common;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public class SlotContextInitializer : ISlotContextInitializer
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly SettingProperty<bool> _gameApiStubEnabled;

        public SlotContextInitializer(IFeatureProvider featureProvider, UserSettingsProvider userSettingsProvider)
        {
            _featureProvider = featureProvider;
            _gameApiStubEnabled = userSettingsProvider.GetProperty<bool>("IsGameApiStubEnabled");
        }

        /// <summary>
        /// hasExternalBonus defaults to false and is passed through unchanged. The game API stub
        /// flag in the result is the local value false.
        /// </summary>
        public SlotContext Create(bool hasExternalBonus = false)
        {
            var isFaceliftActive = _featureProvider.IsSegmentIdEnabled(GameFeature.GAME_FACELIFT_ENABLED);
            var isGameApiStubEnabled = false;

            return new SlotContext(isFaceliftActive, isGameApiStubEnabled, hasExternalBonus);
        }
    }
}
