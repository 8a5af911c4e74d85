/*
 * Receives a club model repository through SetSlotoClubModel.
 */
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Shared.SlotoClub
{
    public interface ISlotoClubModelRepositorySaver
    {
        void SetSlotoClubModel(ISlotoClubModelRepository slotoClubModelRepository);
    }
}
