namespace BRITEVEX.Shared.API.Model.Game
{
    // As in the first commit's Generated/Requests.cs, which stays out.
    public class DonNextResponse
    {
        public int[] cards_array;
        public double don_balance;
    }
}
