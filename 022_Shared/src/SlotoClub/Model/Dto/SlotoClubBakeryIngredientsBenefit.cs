/*
 * Data holder carrying a single cost value.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubBakeryIngredientsBenefit
    {
        public double cost;
    }
}
