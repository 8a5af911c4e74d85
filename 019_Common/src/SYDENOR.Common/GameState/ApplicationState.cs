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

        // The lobby as the arena's LevelPromotionController names it (the panel shown in the lobby).
        InLobby = Lobby,

        // No place given, as OpenPaymentPageCommandBase and its payment commands name the default location.
        Unknown = None,
    }
}
