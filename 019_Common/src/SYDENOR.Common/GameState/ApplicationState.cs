/*
 * Application screens or modes; InLobby and Unknown are aliases that share the values of Lobby and
 * None.
 */
namespace SYDENOR.Common.GameState
{
    public enum ApplicationState
    {
        None,
        Lobby,
        Game,
        Slot,
        Arena,
        Hub,
        Machines,
        MACHINE,
        SlotGame,
        GameService,
        StartupLobbyAfterPopups,

        InLobby = Lobby,

        Unknown = None,
    }
}
