namespace BRITEVEX.SlotoCards.API.Model
{
    /// <summary>
    /// Upper-case trigger name strings. These are plain string constants, not an enum, so a string
    /// variable can also hold any other value.
    /// </summary>
    public static class CollectiblesTriggerType
    {
        public const string Payment = "PAYMENT";
        public const string Tutorial = "FINISH_TUTORIAL";
        public const string Gifting = "GIFT";
        public const string LevelUp = "LEVEL_UP";
        public const string WildCard = "WILD_CARD";
        public const string Merge = "MERGE";
        public const string ClansTrading = "CLANS_TRADING";
    }
}
