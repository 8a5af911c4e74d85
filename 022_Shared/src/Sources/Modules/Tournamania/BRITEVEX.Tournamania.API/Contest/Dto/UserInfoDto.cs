/*
 * Describes one user's contest standing: name, id, value, rank, level and XP deltas, prize, and
 * two optional nullable ints.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class UserInfoDto
    {
        public string firstName;
        public string userSnId;
        public double value;
        public int rank;
        public int level;
        public int deltaLevel;
        public double deltaXp;
        public double userPrize;
        public int? saImageIndex;

        public int? snType;
    }
}
