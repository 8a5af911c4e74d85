/*
 * Unavailable is -1, so default 0 reads as ReadyToPurchase, not Unavailable.
 */
namespace BRITEVEX.MissionsBoosters.API.Model
{
    public enum MissionsBoostersBoosterStatus
    {
        Unavailable= -1,
        ReadyToPurchase,
        Active
    }
}
