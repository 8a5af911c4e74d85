/*
 * Asset tag string for WOS content.
 */
namespace BRITEVEX.SlotoCardsV2.API.Wos
{
    public static class WosAssetsTags
    {
        public const string WosTag = "slotocardsv2_wos";
    }
}
