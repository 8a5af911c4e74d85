/*
 * The private constructor makes Instance the only way to obtain one; all fields keep defaults, so
 * IsSuccess is false.
 */
namespace BRITEVEX.Payments.API.Model.Result
{
    public class EmptyBuyResult : BuyResultBase
    {
        private EmptyBuyResult()
        {
        }

        public static EmptyBuyResult Instance = new EmptyBuyResult();
    }
}
