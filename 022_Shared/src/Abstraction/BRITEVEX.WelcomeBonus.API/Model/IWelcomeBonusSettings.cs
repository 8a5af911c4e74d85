/*
 * Supplies the welcome bonus value as a double.
 */
namespace BRITEVEX.WelcomeBonus.API.Model
{
    public interface IWelcomeBonusSettings
    {
        double GetWelcomeBonusValue();
    }
}
