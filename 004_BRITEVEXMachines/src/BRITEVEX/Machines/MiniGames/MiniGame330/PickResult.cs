namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    /// <summary>One pick of a pizza round: the item (Id), what it gave (WinType) and the coins it shows (Amount).</summary>
    public class PickResult
    {
        public int Id;
        public int Amount;
        public WinType WinType;
    }
}
