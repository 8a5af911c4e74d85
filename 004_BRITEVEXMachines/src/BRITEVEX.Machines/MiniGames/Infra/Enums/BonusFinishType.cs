namespace BRITEVEX.Machines.MiniGames.Infra.Enums
{
    /// <summary>How the server says a bonus ended (its bonusFinishType); 2 is a big win, as MiniGame8 and MiniGame14 read it.</summary>
    public enum BonusFinishType
    {
        BigWin = 2
    }
}
