/*
 * Two API kinds; Ore and Nre are aliases that share the values of Official and BestApps.
 */
namespace BRITEVEX.Shared.API.Model.Lobby
{
    public enum ApiType
    {
        Official,
        BestApps,
        Ore = Official,
        Nre = BestApps
    }
}
