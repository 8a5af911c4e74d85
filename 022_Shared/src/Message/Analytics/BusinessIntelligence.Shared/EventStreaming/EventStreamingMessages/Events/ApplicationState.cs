/*
 * Application states where Arena, FromGifts and MachineLoaded alias Lobby or Game, plus a static
 * holder with one shared, mutable current state.
 */
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public static class ApplicationStateHolder
    {
        public static ApplicationState ApplicationState;
    }

    public enum ApplicationState
    {
        Lobby,
        Game,
        Slot, // value chosen
        Arena = Lobby,
        FromGifts = Lobby,
        MachineLoaded = Game,
    }
}
