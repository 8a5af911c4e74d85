namespace BRITEVEX.Shared.API.Model.Gifts
{
    // One gift of GainAllCoinsResponse and its collect status.
    public class CollectedCoupon
    {
        public string token;
        public int status;
    }
}
