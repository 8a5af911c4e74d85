namespace BRITEVEX.Shared.API.Model.Game
{
    // As in the first commit's Generated/Requests.cs, which stays out.
    public class DonCollectResponse
    {
        public double balance;
    }
}
