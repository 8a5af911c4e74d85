namespace BRITEVEX.Shared.API.Model.Gifts
{
    // Single cards from Gift After Purchase coupon
    public class Payload
    {
        // array of collectibles card ids
        public int[] cards;
    }
}
