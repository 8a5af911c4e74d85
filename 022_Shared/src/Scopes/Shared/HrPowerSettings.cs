/*
 * Reads both HR power reminder tooltip flags once, at construction, so later changes to the
 * feature or the config are not picked up by this object.
 */
using DynamicConfig;
using SM.Segmentation.API;

namespace BRITEVEX.Shared.Settings
{
    public class HrPowerSettings
    {
        public readonly bool IsImproveEnabled;
        public readonly bool ShowTooltipAfterAnim;

        public HrPowerSettings(
            IDynamicConfig dynamicConfig,
            IFeatureProvider featureProvider)
        {
            IsImproveEnabled = featureProvider.IsFeatureIdEnabled(GameFeatureString.Show3HRPowerReminderTooltip);
            ShowTooltipAfterAnim = dynamicConfig.Get<bool>("show_3HR_power_reminder:show_tooltip_after_anim");
        }
    }
}
