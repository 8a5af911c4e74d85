/*
 * Respin purchase kinds None 0, Respin 1 and GoldenSpin 2.
 */
namespace BRITEVEX.Shared.Payments.Controller
{
    public enum BuyRespinType
    {
        None,

        Respin,
        
        GoldenSpin
    }
}
