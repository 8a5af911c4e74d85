namespace BRITEVEX.GameNRE.Model.Data
{
    // One win of a picked bonus item; WinType is the server's code of the win (e.g. "1": another pick).
    public class PrizeWin
    {
        public string WinType;
    }
}
