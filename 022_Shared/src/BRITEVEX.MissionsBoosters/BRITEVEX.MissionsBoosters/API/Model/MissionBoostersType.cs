/*
 * Booster kinds; Unknown is 0, which is the value of an unset field.
 */
namespace BRITEVEX.MissionsBoosters.API.Model
{
    public enum MissionBoostersType
    {
        Unknown,
        ProgressionBooster
    }
}
