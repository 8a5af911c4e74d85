/*
 * Declares the tournament service: a maintenance flag with its change event, events for updated
 * contests and a won tournament, and the last updated contests. It also offers asynchronous
 * queries for contest lists, contest info, reward bundles and winnings history, each with separate
 * Vs variants.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Model;

namespace BRITEVEX.Tournamania.API.Contracts
{
    public interface ITournamaniaService
    {
		bool IsMaintenance { get; }
        event Action<bool> ServerMaintenanceChanged;
        event Action<ContestsModel> TournamentsUpdated;
        event Action<HistoryItemLight> TournamentWon;
		Task WatchContest(ContestInfoModel contest);
        /// <summary>
        /// Synchronous lookup that maps an int game id to a long contest id.
        /// </summary>
        long GetContestForGame(int gameId);
	    Task<ContestRewardsBundlesDto> GetContestRewardsBundles(long[] contestInstanceIds);
        ContestsModel LastUpdatedTournaments { get; }
        Task<ContestsModel> GetContestsList();
        Task<ContestInfoResponse> GetContestsInfo(int gameSubTypeId, int nextUsersLimit, int highScoresLimit, bool withHighscores);
        /// <summary>
        /// Same query as the overload above, narrowed to the contest given by contestId.
        /// </summary>
        Task<ContestInfoResponse> GetContestsInfo(long contestId, int gameSubTypeId, int nextUsersLimit, int highScoresLimit, bool withHighscores);
        Task<ContestWinningsResponse> GetWinningsHistory();
        Task<ContestWinningResponse> GetWinningsHistorySince(long time);
        Task<ContestsModel> GetContestsListVs();
        Task<ContestInfoResponseLite> GetContestsInfoVs(long contestId);
    }
}
