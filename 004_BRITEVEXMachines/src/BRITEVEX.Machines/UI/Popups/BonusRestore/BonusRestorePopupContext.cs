/*
 * Three optional captions for the bonus-restore popup; a null caption leaves that label's scene
 * text unchanged.
 */
namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    public class BonusRestorePopupContext
    {
        public string UpperCaption { get; set; }

        public string ButtonText { get; set; }

        public string BottomCaption { get; set; }
    }
}
