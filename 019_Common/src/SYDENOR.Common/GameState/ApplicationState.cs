namespace SYDENOR.Common.GameState
{
    /// <summary>Where the player is in the app (panels and features change with it).</summary>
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
    }
}
