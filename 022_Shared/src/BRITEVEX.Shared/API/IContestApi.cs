/*
 * Contest-facing client contract: the contest list with a timestamp, winnings history, per-contest
 * info, and a maintenance flag with an event that reports its changes.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.API
{
    public interface IContestApi
    {
        bool IsMaintenance { get; }

        event Action<bool> ServerMaintenanceChanged;

        Task<Tuple<ContestResult[], DateTime>> GetContestsList();

        Task<ContestWinningsResponse> GetWinningsHistory();

        Task<ContestInfoResponse> GetContestsInfo(long contestId, int gameSubTypeId, int nextUsersLimit, int highScoresLimit);
    }
}
