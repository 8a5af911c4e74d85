namespace BRITEVEX.Shared.API.Model.Gifts
{
    // Collects every waiting gift at once (as in the first commit's Generated/Requests.cs, which stays out).
    public class GainAllCoinsRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "collect_all_coupons";
    }
}
