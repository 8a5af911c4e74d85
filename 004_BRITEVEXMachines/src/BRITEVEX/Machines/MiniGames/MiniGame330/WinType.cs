namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    /// <summary>What a picked ingredient gives (Ext.ToWinType: 0 the pizza, a positive value cash, a negative the mouse);
    /// None (the default) is a pick not yet answered.</summary>
    public enum WinType
    {
        // values chosen: no file of the first commit gives them
        None,
        Cash,
        Pizza,
        Mouse
    }
}
