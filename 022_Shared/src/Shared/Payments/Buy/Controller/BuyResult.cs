/*
 * Holds the result of a buy, its respin type and SR points. ToString prints, for example, Type Foo
 * with SrPoints 5 as "BuyResult Foo srPoints 5".
 */
namespace BRITEVEX.Shared.Payments.Controller
{
    public class BuyResult
    {
        public BuyRespinType Type { get; set; }

        public int SrPoints { get; set; }

        public override string ToString()
        {
            return $"BuyResult {Type} srPoints {SrPoints}";
        }
    }
}
