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
        Slot, // value chosen: no file of the first commit gives it (own value, not an alias of Game: BuyBreakPiggyBankController tracks UserLocation.ToString())
    }
}
