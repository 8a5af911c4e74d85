/*
 * Rate-us settings. Interval and MaxCloseCount are read-only ints, while the trigger and close
 * counters and the rated and survey flags are SettingProperty values.
 */
using SYDENOR.Common;

namespace BRITEVEX.Shared.RateUs
{
    public interface IRateUsSettings
    {
        int Interval { get; }
        int MaxCloseCount { get; }
        SettingProperty<int> TriggersCount { get; }

        SettingProperty<int> CloseCount { get; }

        SettingProperty<int> NewCloseCount { get; }

        SettingProperty<int> SurveyCloseCount { get; }

        SettingProperty<int> EnjoyingBigWinsCloseCount { get; }

        SettingProperty<bool> AlreadyRated { get; }

        SettingProperty<bool> AlreadyFilledSurvey { get; }
    }
}
