/*
 * NotEligiable aliases NonEligible, 2; None, 0, is the default.
 */
namespace BRITEVEX.Jackpot.API.Model
{
    public enum EligibilityStatus
    {
        None,

        Eligible,

        NonEligible,
        NotEligiable = NonEligible
    }
}
