/*
 * Outcomes that a caller of the bonus-restore popup can receive.
 */
namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    public enum BonusRestorePopupResult
    {
        StartBonus,
        IgnoreBonus,
        InterruptedExternally
    }
}
