/*
 * Where the level map was opened from; MainMenu aliases LobbyIcon, 1.
 */
namespace BRITEVEX.LevelMap.API
{
    public enum LevelMapOpenSource
    {
        Unknown,

        LobbyIcon,
        
        Widget,

        AchievedMilestone,
        
        Restoring,
        MainMenu = LobbyIcon
    }
}
