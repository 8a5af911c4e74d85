/*
 * Wraps an array of clan user models; Empty and WithError both hold Array<ClanUserModel>.Empty, so
 * only a reference check tells them apart.
 */
using Core.Utils;

namespace BRITEVEX.Clans.API.Model
{
    public class ClanUserListModel
    {
        public ClanUserModel[] Users { get; }
        
        public ClanUserListModel(ClanUserModel[] users)
        {
            Users = users;
        }
        
        public static readonly ClanUserListModel Empty = new ClanUserListModel(Array<ClanUserModel>.Empty);
        public static readonly ClanUserListModel WithError = new ClanUserListModel(Array<ClanUserModel>.Empty);
    }
}
