/*
 * Golden spin purchase kind: None 0 or GoldenSpin 1.
 */
namespace BRITEVEX.Shared.Payments.Controller
{
    public enum BuyGoldenSpinType
    {
        None,
        GoldenSpin
    }
}
