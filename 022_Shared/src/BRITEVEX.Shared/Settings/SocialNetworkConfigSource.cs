namespace BRITEVEX.Shared.Settings
{
    /// <summary>The server config's social network section.</summary>
    public class SocialNetworkConfigSource
    {
        /// <summary>How many of today's gift receivers the lobby asks for.</summary>
        public int DailyGiftReceiversCount = 50;
    }
}
