/*
 * Tournament service contract: WatchContest takes a contest and GetContestForGame maps a game id
 * to a long contest id. Events pass updated results with a DateTime, and a won history item with a
 * double.
 */
using System;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Tournamania.Model;

namespace BRITEVEX.Shared.Tournamania
{
    public interface ITournamaniaService
    {
        event Action<Tuple<ContestResult[], DateTime>> TournamentsUpdated;

        event Action<HistoryItemLight, double> TournamentWon;

        void WatchContest(ContestInfoModel contest);

        long GetContestForGame(int gameId);
    }
}
