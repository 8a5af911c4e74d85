/*
 * Event names for the adventures event bus, written as literals rather than with nameof, so
 * renaming a member does not change the string that is sent.
 */
namespace BRITEVEX.Adventures.API.EventBus
{
    public static class AdventuresEventBusEvents
    {
        public const string GetAdventuresMachineIconUrl = "GetAdventuresMachineIconUrl";
        public const string ShowAdventureInfoScreen = "ShowAdventureInfoScreen";
        public const string RequestFeatureUnlockValue = "RequestFeatureUnlockValue";
        public const string FeatureUnlockValue = "FeatureUnlockValue";
    }
}
