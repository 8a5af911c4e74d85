/*
 * Creates the big-win and mega-win popups used by MegaWinController and chooses between two UI
 * factories. Each constructor sets just one factory field. Every Create method builds the V3 popup
 * types when the SYDENOR.Common.View factory was supplied, and the other UIFactory's popup types
 * otherwise.
 */
using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
    public class DefaultMegaWinPopupFactory : IMegaWinPopupFactory
    {
        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Non-null only when the second constructor was used. Its presence is what switches every
        /// Create method to the V3 popup classes.
        /// </summary>
        private readonly SYDENOR.Common.View.UIFactory _uiFactoryV3;

        public DefaultMegaWinPopupFactory(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        public DefaultMegaWinPopupFactory(SYDENOR.Common.View.UIFactory uiFactory)
        {
            _uiFactoryV3 = uiFactory;
        }

        public MegaWinPopupBase CreateBigWinPopup()
        {
            if (_uiFactoryV3 != null)
            {
                return _uiFactoryV3.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.MegaWin.V3.BigWinPopup>();
            }

            return _uiFactory.CreateAndInitialize<BigWinPopup>();
        }

        public MegaWinPopupBase CreateBigWinWithDustPopup()
        {
            if (_uiFactoryV3 != null)
            {
                // On both paths the dust variant is the ordinary big-win popup with WithDust
                // applied.
                return _uiFactoryV3.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.MegaWin.V3.BigWinPopup>().WithDust();
            }

            return _uiFactory.CreateAndInitialize<BigWinPopup>().WithDust();
        }

        public MegaWinPopupBase CreateMegaWinPopup()
        {
            if (_uiFactoryV3 != null)
            {
                return _uiFactoryV3.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.MegaWin.V3.MegaWinPopup>();
            }

            return _uiFactory.CreateAndInitialize<MegaWinPopup>();
        }

        public MegaWinPopupBase CreateMegaWinWithSharePopup()
        {
            if (_uiFactoryV3 != null)
            {
                return _uiFactoryV3.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.MegaWin.V3.MegaWinWithSharePopup>();
            }

            return _uiFactory.CreateAndInitialize<MegaWinWithSharePopup>();
        }
    }
}
