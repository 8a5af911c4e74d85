/*
 * Lookup helpers over a booster array, matching on type alone or on type and status.
 */
using System.Linq;
using Linq.Extras;
using BRITEVEX.MissionsBoosters.API.Model;

namespace BRITEVEX.MissionsBoosters.API
{
    public static class SagaMissionsBoostersExtensions
    {
        public static bool HasActiveBooster(this MissionsBoosterModel[] boosters, MissionBoostersType type)
        {
            return boosters.HasBoosterWithStatus(type, MissionsBoostersBoosterStatus.Active);
        }

        public static bool HasBoosterWithStatus(this MissionsBoosterModel[] boosters, MissionBoostersType type, MissionsBoostersBoosterStatus status)
        {
            // Returns false for an empty array, and a match needs both type and status.
            return boosters.Any(b => b.Type == type && b.Status == status);
        }

        public static MissionsBoosterModel GetBoosterByType(this MissionsBoosterModel[] boosters, MissionBoostersType type)
        {
            // Returns the first booster of the type, or the shared MissionsBoosterModel.Empty when
            // none matches.
            return boosters.FirstOrDefault(b => b.Type == type, MissionsBoosterModel.Empty);
        }
    }
}
