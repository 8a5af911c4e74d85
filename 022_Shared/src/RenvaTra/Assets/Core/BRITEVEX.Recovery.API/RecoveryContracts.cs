/*
 * Names the event bus topic and the event names for recovery messages; each event name equals its
 * constant's identifier through nameof.
 */
namespace BRITEVEX.Recovery.Api
{
    public class RecoveryEventBusContracts
    {
        public const string Topic = "SM.Recovery";
        
        public static class Events
        {
            public const string PublishRecoverableTypes = nameof(PublishRecoverableTypes);
            public const string RequestRecoveryFeaturesUpdate = nameof(RequestRecoveryFeaturesUpdate);
        }
    }
}
