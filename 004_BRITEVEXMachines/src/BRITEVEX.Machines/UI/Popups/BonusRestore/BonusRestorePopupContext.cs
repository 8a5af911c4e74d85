namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    /// <summary>The texts the bonus restore popup shows around the win (BonusComponent fills them).</summary>
    public class BonusRestorePopupContext
    {
        public string UpperCaption;
        public string ButtonText;
        public string BottomCaption;
    }
}
