/*
 * Asset tag string for cards V2 archive content.
 */
namespace BRITEVEX.SlotoCardsV2.API.Archive
{
    public static class ArchiveAssetsTags
    {
        public const string ArchiveAssetsTag = "slotocardsv2_archive";
    }
}
