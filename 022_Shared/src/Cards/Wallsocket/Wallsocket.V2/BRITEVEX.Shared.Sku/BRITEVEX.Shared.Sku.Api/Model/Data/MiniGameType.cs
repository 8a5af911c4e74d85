/*
 * Mini-game kinds. Unknown is 0, so it is the default value.
 */
namespace BRITEVEX.SkuHandler.API.Model.Data
{
    public enum MiniGameType
    {
        Unknown = 0,
        WildCard = 1
    }
}
