/*
 * Topic and event name strings used to show the Idfa step.
 */
namespace BRITEVEX.Idfa.API.Events {
    public static class IdfaEventBusEvents {
        public const string IdfaTopic = "IdfaTopic";
        public const string ShowIdfa = "ShowIdfa";
    }
}
