/*
 * Event-bus topic string that Go4It events are published under.
 */
namespace BRITEVEX.Go4It.API.Events {
    public static class Go4ItEventBusTopics {
        public const string Go4It = "SM.Go4It";
    }
}
