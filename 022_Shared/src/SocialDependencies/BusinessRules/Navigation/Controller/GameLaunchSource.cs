/*
 * Game launch sources 0 to 6, Lobby to LobbyBanner, with ArenaPanel aliasing Lobby (0).
 */
namespace BRITEVEX.Shared.Navigation.Controller
{
    public enum GameLaunchSource
    {
        Lobby,

        FreeSpins,

        Tournamania,

        InGameTournamania,

        MachineUnlockedPopup,

        InAppMessage,

        LobbyBanner,
        ArenaPanel = Lobby
    }
}
