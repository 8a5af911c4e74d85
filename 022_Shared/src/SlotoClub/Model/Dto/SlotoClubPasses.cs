/*
 * A club pass, given as a start timestamp and a duration.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubPasses
    {
        public long startTs;
        public long duration;
    }
}
