/*
 * Declares read-only session flags and a status bonus held as a double.
 */
namespace BRITEVEX.Trs.API.Contracts
{
    public interface ITrsSessionStateProvider
    {
	    bool IsTrsEnabled { get; }
	    double StatusBonus { get; }
	    bool IsNewRenvatraUser { get; }
	    bool IsNewTelraniaUser { get; }
	    bool IsWelcomeBonusSession { get; }
    }
}
