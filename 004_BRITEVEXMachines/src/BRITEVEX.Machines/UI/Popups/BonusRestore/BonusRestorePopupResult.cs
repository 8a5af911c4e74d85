namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    /// <summary>
    /// What the player chose on the bonus restore popup (StartBonusModel): go back into the bonus left unfinished,
    /// ignore it, or neither, the popup being closed from outside (the machine left). Values chosen: no file of the
    /// first commit gives them.
    /// </summary>
    public enum BonusRestorePopupResult
    {
        StartBonus = 0,
        IgnoreBonus = 1,
        InterruptedExternally = 2
    }
}
