/*
 * Pairs a contest list entry with a rank, a prize and an untyped value.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestResult
    {
        public ContestListEntity contestListEntity;
        public int rank;
        public double prize;
        public object value;
    }
}
