namespace BRITEVEX.Jackpot.API.Model
{
    public enum EligibilityStatus
    {
        None,

        Eligible,

        NonEligible,

        // The older name (CashLinkJackpotComponent's check); same member.
        NotEligiable = NonEligible
    }
}
