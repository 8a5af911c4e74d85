namespace BRITEVEX.LevelUp.API.Command
{
    // The level-up shown as an in-game notification (the machines' LevelUpPopupComponent in notification mode).
    public interface IShowLevelUpNotificationCommand : IShowLevelUpCommand
    {
    }
}
