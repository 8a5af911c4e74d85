/*
 * Bonus cheat choices; None is zero, the enum default.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public enum BonusCheat
    {
        None = 0,
        WinBonusRound = 1,
        Loss = 2,
    }
}
