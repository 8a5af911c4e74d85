namespace BRITEVEX.LevelUp.API.Command
{
    // The level-up shown as a popup (the machines' LevelUpPopupComponent when not in notification mode).
    public interface IShowLevelUpPopupCommand : IShowLevelUpCommand
    {
    }
}
