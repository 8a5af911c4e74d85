namespace BRITEVEX.Shared.API.Model.Gifts
{
    // Claims one gift by its coupon token on the main server's gift service (LobbyApi.ClaimGift); answered by GainResponse.
    public class GainRequest : AuthenticatedRequestBase
    {
        public string couponToken;

        public readonly string cmd = "collect_coupon";
    }
}
