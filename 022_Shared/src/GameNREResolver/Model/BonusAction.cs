/*
 * Bonus actions with fixed values from 0 to 2.
 */
namespace BRITEVEX.GameNRE.Model {
    public enum BonusAction {
        BonusGameStart = 0,
        BonusGameChoose = 1,
        CancelBonusRestore = 2,
    }
}
