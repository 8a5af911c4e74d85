/*
 * Marker interface that adds no members to IShowLevelUpCommand and only gives this command its own
 * type.
 */
namespace BRITEVEX.LevelUp.API.Command
{
    public interface IShowLevelUpPopupCommand : IShowLevelUpCommand
    {
    }
}
