/*
 * Internal bonus game actions, implicitly numbered 0, 1 and 2.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    internal enum BonusAction
    {
        BonusGameStart = 0,
        BonusGameChoose,
        CancelBonusRestore,
    }
}
