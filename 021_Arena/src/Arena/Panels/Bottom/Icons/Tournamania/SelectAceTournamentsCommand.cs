/*
 * Keeps only the tournaments whose sub-contest belongs to a bundle that offers the
 * CHAMPION_ACCESS_RESULT reward, preserving their order in tournamentList.
 */
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using SYDENOR.Common.Model;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Model;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania
{
    public class SelectAceTournamentsCommand
    {
        public ContestResult[] Execute(
            SingleContestBundlesGroupModel[] singleContestBundlesModels,
            ContestResult[] tournamentList)
        {
            var aceContestBundles = singleContestBundlesModels
                .Where(bundle => bundle.MaxRewardPlaceByRewardSkuId(SkuId.CHAMPION_ACCESS_RESULT) != -1);

            // Deferred, so the id sequence is re-evaluated for each tournament. Example: bundles
            // with instance ids 5 and 9 keep the tournaments whose subContestId is 5 or 9.
            IEnumerable<long> aceTournamentsIds = aceContestBundles.Select(bundle => bundle.ContestInstanceId);

            return tournamentList.Where(
                    tournament => aceTournamentsIds.IndexOf(tournament.contestListEntity.subContestId) != -1)
                .ToArray();
        }
    }
}
