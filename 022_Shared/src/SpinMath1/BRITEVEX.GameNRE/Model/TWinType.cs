namespace BRITEVEX.GameNRE.Model
{
    /// <summary>
    /// The server's names of a win's size, as the machines' WinType holds them (ProviderHelper.GetWinType reads the
    /// server's numbers into it): COMMON is a win that is not big (EndBonusModel asks for the rate-us check after such a bonus).
    /// </summary>
    public static class TWinType
    {
        public const BRITEVEX.Machines.WinType COMMON = BRITEVEX.Machines.WinType.Normal;
    }
}
