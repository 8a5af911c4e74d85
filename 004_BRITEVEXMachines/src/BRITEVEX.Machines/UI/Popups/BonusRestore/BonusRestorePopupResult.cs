namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    /// <summary>
    /// What the player chose on the bonus restore offer (BonusRestorePopup.Show): go back into the unfinished bonus game,
    /// or give it up. InterruptedExternally: the offer was closed from outside (the machine left) before any choice.
    /// </summary>
    public enum BonusRestorePopupResult
    {
        StartBonus,
        IgnoreBonus,
        InterruptedExternally
    }
}
