/*
 * Settings section with the daily gift receiver count, which defaults to 50.
 */
namespace BRITEVEX.Shared.Settings
{
    public class SocialNetworkConfigSource
    {
        public int DailyGiftReceiversCount = 50;
    }
}
