/*
 * Fetches leaderboard data for a requested place in two remote steps. It first asks the tournament
 * service for the contest list and picks the first hall-of-fame entry, then loads that
 * sub-contest's info and hands its high scores to FriendScoreboardModelBuilder for windowing. A
 * gap at any step ends in an AppException rather than an empty model.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.Model;
using BRITEVEX.Contracts.Session;
using BRITEVEX.FriendScoreboard.API.Model;
using BRITEVEX.Tournamania.API.Contest.Dto;
using SocialNetwork;
using XLog;

namespace BRITEVEX.Shared.FriendScoreboard
{
    public class FriendScoreboardApiFacade
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("FriendScoreboardApiFacade");
        private readonly FriendScoreboardModelBuilder _modelBuilder;
        private readonly ISocialNetwork _socialNetwork;
        private readonly BRITEVEX.Tournamania.API.Contracts.ITournamaniaService _tournamaniaService;
        private readonly ILoginModeProvider _loginModeProvider;

        public FriendScoreboardApiFacade(FriendScoreboardModelBuilder modelBuilder, ISocialNetwork socialNetwork,
            BRITEVEX.Tournamania.API.Contracts.ITournamaniaService tournamaniaService,
            ILoginModeProvider loginModeProvider)
        {
            _modelBuilder = modelBuilder;
            _socialNetwork = socialNetwork;
            _tournamaniaService = tournamaniaService;
            _loginModeProvider = loginModeProvider;
        }

        public async Task<FriendScoreboardModel> GetLeadersScoreboardInfo(int place)
        {
            var clv = await _tournamaniaService.GetContestsListVs();
            // A missing list, or one with no contests, skips straight to the exception.
            if (clv != null && clv.Contests.Length > 0)
            {
                // Entries without a contestListEntity are passed over, and only the first
                // hall-of-fame match is used.
                var topres = clv.Contests.FirstOrDefault(clv1 =>
                    clv1.contestListEntity != null &&
                    clv1.contestListEntity.type == ContestListType.HallOfFame);

                if (topres != null)
                {

                    // The chosen entry's sub-contest id selects whose high scores are loaded.
                    var citi = await _tournamaniaService.GetContestsInfoVs(topres.contestListEntity.subContestId);

                    // The Empty sentinel is checked as well as null, so a placeholder response
                    // also counts as no data.
                    if (citi != null && citi != ContestInfoResponseLite.Empty && citi.highScores != null)
                    {
                        return _modelBuilder.GetLeadersScoreboardInfo(
                            citi.highScores, place);
                    }
                }
            }

            // Every failed check above ends here, so callers must handle the exception.
            throw new AppException("Can't get LeaderBoard data");
        }
    }
}
