using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
    public class DefaultMegaWinPopupFactory : IMegaWinPopupFactory
    {
        private readonly UIFactory _uiFactory;

        public DefaultMegaWinPopupFactory(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        public MegaWinPopupBase CreateBigWinPopup()
        {
            return _uiFactory.CreateAndInitialize<BigWinPopup>();
        }

        public MegaWinPopupBase CreateBigWinWithDustPopup()
        {
            return _uiFactory.CreateAndInitialize<BigWinPopup>().WithDust();
        }

        public MegaWinPopupBase CreateMegaWinPopup()
        {
            return _uiFactory.CreateAndInitialize<MegaWinPopup>();
        }

        public MegaWinPopupBase CreateMegaWinWithSharePopup()
        {
            return _uiFactory.CreateAndInitialize<MegaWinWithSharePopup>();
        }
    }
}
