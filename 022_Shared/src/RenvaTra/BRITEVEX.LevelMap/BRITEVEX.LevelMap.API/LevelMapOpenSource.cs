namespace BRITEVEX.LevelMap.API
{
    public enum LevelMapOpenSource
    {
        Unknown,

        LobbyIcon,
        
        Widget,

        AchievedMilestone,
        
        Restoring,

        // the name another version's lobby icon (LevelMapIconController) gives the source it opens the map from: the lobby icon
        MainMenu = LobbyIcon
    }
}
