/*
 * User's set progress: the set id and its per-card entries.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class UserSetInfo
    {
        public int Id;
        public UserCardInfo[] Cards;
    }
}
