/*
 * Holds the same contest and user fields as ContestInfoResponse but no prize distribution.
 * ContestDtoBuilder copies each of these fields into the full response.
 */
using Core.Utils;


namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestInfoResponseLite
    {
        public static ContestInfoResponseLite Empty = new ContestInfoResponseLite();

        public bool userInContest;

        public long Id;
        public ClientContestInfoDto clientContestInfoDto = new ClientContestInfoDto();
        public UserInfoDto userInfoDto = new UserInfoDto();
        public UserInfoDto[] highScores = Array<UserInfoDto>.Empty;
        public UserInfoDto[] nextUsers = Array<UserInfoDto>.Empty;
        public UserInfoDto[] prevUsers = Array<UserInfoDto>.Empty;
    }
}
