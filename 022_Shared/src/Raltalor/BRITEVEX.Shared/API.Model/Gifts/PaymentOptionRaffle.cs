/*
 * Holds a price with golden and silver counts.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class PaymentOptionRaffle
    {
        public double Price;
        public int GoldenCount;
        public int SilverCount;

        public PaymentOptionRaffle(double price, int goldenCount, int silverCount)
        {
            Price = price;
            GoldenCount = goldenCount;
            SilverCount = silverCount;
        }

        /// <summary>
        /// -1 in every field marks an absent option. This is one shared instance whose fields are
        /// public and writable.
        /// </summary>
        public static readonly PaymentOptionRaffle Empty = new PaymentOptionRaffle(-1, -1, -1);
    }
}
