namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    /// <summary>
    /// The texts of the bonus restore offer (BonusRestorePopup.Show): the caption over the win, the play button's
    /// name and the line under the win.
    /// </summary>
    public class BonusRestorePopupContext
    {
        public string UpperCaption { get; set; }

        public string ButtonText { get; set; }

        public string BottomCaption { get; set; }
    }
}
