/*
 * Base contract letting callers ask which bonus service kind an implementation is.
 */
namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface IBonusService
    {
        BonusesServiceType ServiceType { get; }
    }
}
