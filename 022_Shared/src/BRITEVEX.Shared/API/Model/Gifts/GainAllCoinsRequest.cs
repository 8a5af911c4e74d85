namespace BRITEVEX.Shared.API.Model.Gifts
{
    /// <summary>
    /// Authenticated request whose cmd field is fixed to the collect-all-coupons command.
    /// </summary>
    public class GainAllCoinsRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "collect_all_coupons";
    }
}
