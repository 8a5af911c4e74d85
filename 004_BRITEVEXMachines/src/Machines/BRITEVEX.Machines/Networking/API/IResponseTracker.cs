/*
 * Two contracts over game responses: IResponseTracker consumes each IGameResponse asynchronously,
 * while IResponseTrackerEvent exposes events carrying updated game features and bet data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.API
{
    public interface IResponseTracker
    {
        Task ProcessResponse(IGameResponse response);
    }

    public interface IResponseTrackerEvent
    {
        event Action<IReadOnlyCollection<NreGameFeature>> GameFeaturesUpdate;

        event Action<BetInfoDto> GameBetDataUpdate;
        
    }
}
