/*
 * Bonus finish kinds; only BigWin is defined, with the value 2.
 */
namespace BRITEVEX.Machines.MiniGames.Infra.Enums
{
    public enum BonusFinishType
    {
        BigWin = 2
    }
}
