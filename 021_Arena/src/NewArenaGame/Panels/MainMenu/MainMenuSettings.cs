/*
 * Tracks how many times the pay table tooltip has been seen against a configured limit, which
 * defaults to 3 when the config key is missing. The seen count lives in a gamer settings property,
 * so IncrementSeenTimes updates that stored value. Example: with a limit of 3 the tooltip is
 * needed at counts 0, 1 and 2, but not after the third increment. A configured 0 means it is never
 * needed.
 */
using DynamicConfig;
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Arena.Panels.MainMenu
{
    public class MainMenuSettings
    {
        private const int DefaultMaxSeenTimes = 3;

        //-------------------------------------------------------------
        //  Properties
        //-------------------------------------------------------------
        public bool IsNeedToShowPayTableTooltip => _payTableTooltipSeenTimes.Value < _maxTimes;

        //-------------------------------------------------------------
        //  Methods (Public)
        //-------------------------------------------------------------
        public MainMenuSettings(IGamerSettings gamerSettings, IDynamicConfig config)
        {
            if (!config.TryGet<int>("status_bar:show_pay_table_tooltip_times", out _maxTimes))
                _maxTimes = DefaultMaxSeenTimes;
            _payTableTooltipSeenTimes = gamerSettings.PayTableTooltipSeenTimes;
        }

        public void IncrementSeenTimes() {
            _payTableTooltipSeenTimes.Value++; }

        //-------------------------------------------------------------
        //  Fields (Private)
        //-------------------------------------------------------------
        private readonly SettingProperty<int> _payTableTooltipSeenTimes;
        private readonly int _maxTimes;

    }
}
