namespace BRITEVEX.WelcomeBonus.API.Model
{
    /// <summary>
    /// The welcome bonus a new player is given, as the machine preloader's welcome splash shows it
    /// (BRITEVEX.Shared.WelcomeBonus.WelcomeBonusSettings).
    /// </summary>
    public interface IWelcomeBonusSettings
    {
        double GetWelcomeBonusValue();
    }
}
