namespace BRITEVEX.Machines.MiniGames.MiniGame36
{
    /// <summary>The dig bonus' levels, one line of items each, from the top; the server counts them from 1 (bonusLevel).</summary>
    public enum LineType : byte
    {
        FirstLine = 1,
        SecondLine = 2,
        ThirdLine = 3,
        FourthLine = 4
    }
}
