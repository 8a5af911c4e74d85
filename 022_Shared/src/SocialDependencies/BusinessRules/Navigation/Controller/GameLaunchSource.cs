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
        // A machine launched from the arena's machine panel (ArenaController), the lobby itself.
        ArenaPanel = Lobby
    }
}
