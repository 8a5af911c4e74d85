/*
 * Podium styles: Regular, the default 0, or Gold.
 */
namespace BRITEVEX.LevelRushRally.API.ViewContracts.Data
{
    public enum PodiumType
    {
        Regular,
        Gold
    }
}
