/*
 * Factory for four win popup variants, each returned as a MegaWinPopupBase so callers can handle
 * them alike.
 */
using BRITEVEX.Machines.UI.Popups.MegaWin;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
    public interface IMegaWinPopupFactory
    {
        MegaWinPopupBase CreateBigWinPopup();

        MegaWinPopupBase CreateBigWinWithDustPopup();

        MegaWinPopupBase CreateMegaWinPopup();

        MegaWinPopupBase CreateMegaWinWithSharePopup();
    }
}
