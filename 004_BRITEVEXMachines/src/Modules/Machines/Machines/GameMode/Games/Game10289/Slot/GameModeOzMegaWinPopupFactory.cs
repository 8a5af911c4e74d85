/*
 * Supplies the mega-win controller with this game's popups: big-win variants use
 * GameModeOzBigWinPopup and mega-win variants use GameModeOzMegaWinPopup.
 */
using SYDENOR.Common.View;

using BRITEVEX.Machines.GameMode.Games.Game10289.Slot.Popups;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.UI.Popups.MegaWin;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot
{
	internal class GameModeOzMegaWinPopupFactory : IMegaWinPopupFactory
	{
		private readonly UIFactory _resourceFactory;

		public GameModeOzMegaWinPopupFactory(UIFactory resourceFactory)
		{
			_resourceFactory = resourceFactory;
		}

		public MegaWinPopupBase CreateBigWinPopup()
		{
			return _resourceFactory.CreateAndInitialize<GameModeOzBigWinPopup>();
		}

		public MegaWinPopupBase CreateBigWinWithDustPopup()
		{
			// The dust variant is the plain big-win popup with the dust command run on its scene.
			return _resourceFactory.CreateAndInitialize<GameModeOzBigWinPopup>().WithDust();
		}

		public MegaWinPopupBase CreateMegaWinPopup()
		{
			return _resourceFactory.CreateAndInitialize<GameModeOzMegaWinPopup>();
		}

		public MegaWinPopupBase CreateMegaWinWithSharePopup()
		{
			// The share variant builds the same popup as CreateMegaWinPopup; nothing
			// share-specific is added here.
			return _resourceFactory.CreateAndInitialize<GameModeOzMegaWinPopup>();
		}
	}
}
