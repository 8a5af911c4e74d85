using BRITEVEX.Machines.UI.Popups.MegaWin;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
    /// <summary>
    /// Makes the win popup the mega-win controller shows for the win's size (a game may give its own).
    /// </summary>
    public interface IMegaWinPopupFactory
    {
        MegaWinPopupBase CreateBigWinPopup();

        MegaWinPopupBase CreateBigWinWithDustPopup();

        MegaWinPopupBase CreateMegaWinPopup();

        MegaWinPopupBase CreateMegaWinWithSharePopup();
    }
}
