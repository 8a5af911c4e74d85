/*
 * User's copy count and new flag for one card id.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class UserCardInfo
    {
        public int Id;
        public int Count;
        public bool IsNew;
    }
}
