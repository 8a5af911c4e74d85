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
        Slot, // value chosen: no file of the sources gives it (own value, not an alias of Game: BuyBreakPiggyBankController tracks UserLocation.ToString())
        // The lobby as the arena's ArenaController names it, and as OpenGiftPageCommand names it when the gifts popup
        // (in the lobby) opens the store (Lobby keeps its name in ToString: first declared).
        Arena = Lobby,
        FromGifts = Lobby,
        // The machine as MachineGameController names it once it starts loading one (the player is in the game).
        MachineLoaded = Game,
    }
}
