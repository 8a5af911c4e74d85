/*
 * String constants for level map event bus messages; every value is the same text as its field
 * name.
 */
using System.Diagnostics.CodeAnalysis;

namespace BRITEVEX.LevelMap.API.Events
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public static class LevelMapEventBusEvents
    {
        public const string LevelMap = "LevelMap";
        
        public const string OpenLevelMap = "OpenLevelMap";
        public const string LevelMapPopupClosed = "LevelMapPopupClosed";
        
        public const string PingLevelMapAvailability = "PingLevelMapAvailability";
        public const string LevelMapAvailabilityChanged = "LevelMapAvailabilityChanged";

        public const string FeatureActivated = "FeatureActivated";
    }
}
