/*
 * Booster service contract: Init takes a feature name, Get fetches boosters asynchronously, and
 * events deliver updated booster arrays and progress messages.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.MissionsBoosters.API.Model;

namespace BRITEVEX.MissionsBoosters.API.Service
{
    public interface IMissionsBoostersService
    {
        event Action<MissionsBoosterModel[]> BoostersUpdated;

        event Action<MissionsBoostersProgressMessageModel> ProgressUpdated;

        void Init(string feature);

        Task<MissionsBoosterModel[]> Get();
    }
}
