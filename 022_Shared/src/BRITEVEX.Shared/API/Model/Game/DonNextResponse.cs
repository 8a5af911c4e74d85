/*
 * Reply holding cards_array and don_balance, as DonObject does.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class DonNextResponse
    {
        public int[] cards_array;
        public double don_balance;
    }
}
