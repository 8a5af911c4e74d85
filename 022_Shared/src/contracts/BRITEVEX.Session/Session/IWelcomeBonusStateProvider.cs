/*
 * Exposes the welcome bonus amount as a read-only double.
 */
namespace BRITEVEX.Contracts.Session
{
    public interface IWelcomeBonusStateProvider
    {
        double WelcomeBonus { get; }
    }
}
