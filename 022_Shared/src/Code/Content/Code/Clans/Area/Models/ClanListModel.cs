/*
 * Wraps an array of clan models; Empty and WithError are separate instances with equal empty
 * arrays, so only a reference check tells them apart.
 */
namespace BRITEVEX.Clans.API.Model
{
    public class ClanListModel
    {
        public ClanModel[] Clans { get; }

        public ClanListModel(ClanModel[] clans)
        {
            Clans = clans;
        }
        
        public static readonly ClanListModel Empty = new ClanListModel(new ClanModel[0]);
        public static readonly ClanListModel WithError = new ClanListModel(new ClanModel[0]);
    }
}
