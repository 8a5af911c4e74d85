/*
 * Combines a lite contest info response with a separately fetched prize distribution into one full
 * ContestInfoResponse. BuildContestInfoResponse copies every lite field across by reference, so
 * arrays and nested DTOs are shared with the input. GetDistributionModels converts each
 * PrizeDistribution into a ContestDistributionModel, keeping their order. If either input is null,
 * the shared ContestInfoResponse.Empty is returned instead of a partial result.
 */
using BRITEVEX.Tournamania.API.Model;
using System.Collections.Generic;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestDtoBuilder
    {
        public ContestInfoResponse BuildContestInfoResponse(ContestInfoResponseLite contestInfoResponseLite, ContestPrizeDistributionResponse contestPrizeDistributionResponse)
        {
            var result = ContestInfoResponse.Empty;

            if (contestPrizeDistributionResponse != null && contestInfoResponseLite != null)
            {
                result = new ContestInfoResponse
                         {
                             Id = contestInfoResponseLite.Id,
                             clientContestInfoDto = contestInfoResponseLite.clientContestInfoDto,
                             userInfoDto = contestInfoResponseLite.userInfoDto,
                             highScores = contestInfoResponseLite.highScores,
                             nextUsers = contestInfoResponseLite.nextUsers,
                             prevUsers = contestInfoResponseLite.prevUsers,
                             userInContest = contestInfoResponseLite.userInContest,
                             prizesDistribution = GetDistributionModels(contestPrizeDistributionResponse)
                         };
            }

            return result;
        }

        private static List<ContestDistributionModel> GetDistributionModels(ContestPrizeDistributionResponse response)
        {
            var list = new List<ContestDistributionModel>();

            // An empty prizeDistribution array gives an empty list. A null array makes foreach
            // throw, so the response passed in must carry the array.
            foreach (var prize in response.prizeDistribution)
            {
                list.Add(
                    new ContestDistributionModel
                    {
                        From = prize.from,
                        To = prize.to,
                        Prize = prize.prize
                    }
                );
            }

            return list;
        }
    }
}
