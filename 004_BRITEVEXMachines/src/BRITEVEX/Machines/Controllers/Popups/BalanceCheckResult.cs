/*
 * Two outcomes of a balance check: Continue and Close.
 */
namespace BRITEVEX.Machines.Controllers.Popups
{
    public enum BalanceCheckResult
    {
        Continue,
        Close
    }
}
