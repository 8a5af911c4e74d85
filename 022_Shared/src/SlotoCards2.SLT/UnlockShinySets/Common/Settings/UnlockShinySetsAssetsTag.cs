/*
 * Asset tag used both to request and to check the feature's bundle.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Settings
{
    internal static class UnlockShinySetsAssetsTag
    {
        public static string UnlockShinySetsAssets = "slotocardsv2_unlock_shiny_sets";
    }
}
