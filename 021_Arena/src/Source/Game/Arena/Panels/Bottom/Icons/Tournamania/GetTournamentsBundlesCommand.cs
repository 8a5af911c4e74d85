/*
 * Fetches reward bundles for a set of tournaments and turns the service response into a grouped
 * bundles model. Execute reduces the tournaments to their sub-contest ids, and GetBundles makes
 * the asynchronous service call and passes the result to the model builder.
 */
using BRITEVEX.Tournamania.API;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Contracts;
using BRITEVEX.Tournamania.API.Exceptions;
using BRITEVEX.Tournamania.API.Model;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania
{
    public class GetTournamentsBundlesCommand
    {
        private readonly ITournamaniaService _tournamaniaService;
        private readonly ContestsBundlesModelBuilder _contestsBundlesModelBuilder;

        public GetTournamentsBundlesCommand(ITournamaniaService tournamaniaService, ContestsBundlesModelBuilder contestsBundlesModelBuilder)
        {
            _tournamaniaService = tournamaniaService;
            _contestsBundlesModelBuilder = contestsBundlesModelBuilder;
        }

        /// <summary>
        /// Execute is not async, so the id extraction runs at call time: a null array or entry
        /// throws to the caller directly, while service failures come back through the returned
        /// task.
        /// </summary>
        public Task<ContestsGroupBundlesModel> Execute(ContestResult[] tournaments)
        {
            // Each subContestId is cast to long to match the id array the service call takes.
            long[] newIds = tournaments.Select(tournament => (long) tournament.contestListEntity.subContestId).ToArray();
            return GetBundles(newIds);
        }

        private async Task<ContestsGroupBundlesModel> GetBundles(long[] newIds)
        {
            var response = await _tournamaniaService.GetContestRewardsBundles(newIds);
            return _contestsBundlesModelBuilder.BuildContestsGroupRewardsBundles(response);
        }
    }
}
