/*
 * Event name strings for opening Go4It and for showing its lobby indication.
 */
namespace BRITEVEX.Go4It.API.Events {
    public static class Go4ItEventBusEvents {
        public const string OpenGo4It = "OpenGo4It";
        public const string ShowGo4ItLobbyIndication = "ShowGo4ItLobbyIndication";
    }
}
