/*
 * Android AdWords settings that pass the dynamic config straight to the base settings.
 */
using DynamicConfig;
using BRITEVEX.Shared.Analytics.AdWords;

namespace BRITEVEX.Android
{
    public class GoogleAdWordsSettings : AdWordsSettings
    {
        public GoogleAdWordsSettings(IDynamicConfig dynamicConfig) : base(dynamicConfig)
        {
        }
    }
}
