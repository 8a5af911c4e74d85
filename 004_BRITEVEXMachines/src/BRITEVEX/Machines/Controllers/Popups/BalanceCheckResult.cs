namespace BRITEVEX.Machines.Controllers.Popups
{
    /// <summary>
    /// What a balance check before a spin ends with: Continue when the balance covers the total bet (the slot
    /// spins), Close when it doesn't (after the offers, store or out-of-coins popup it showed).
    /// </summary>
    public enum BalanceCheckResult
    {
        Continue,
        Close
    }
}
