/*
 * Holds the full contest info: the lite contest and user data plus the prize distribution list.
 * Each reference field starts out as a new object, Array<UserInfoDto>.Empty or an empty list, so a
 * default instance such as Empty needs no setup.
 */
using System.Collections.Generic;
using Core.Utils;
using BRITEVEX.Tournamania.API.Model;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestInfoResponse
    {
        public static readonly ContestInfoResponse Empty = new ContestInfoResponse();

        public bool userInContest;
        public long Id;
        public ClientContestInfoDto clientContestInfoDto = new ClientContestInfoDto();
        public UserInfoDto userInfoDto = new UserInfoDto();
        public UserInfoDto[] highScores = Array<UserInfoDto>.Empty;
        public UserInfoDto[] nextUsers = Array<UserInfoDto>.Empty;
        public UserInfoDto[] prevUsers = Array<UserInfoDto>.Empty;
        public List<ContestDistributionModel> prizesDistribution = new List<ContestDistributionModel>(0);
    }
}
