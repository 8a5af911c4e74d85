/*
 * Holds the four state names the bet selection popup uses, defaulting to "show", "hide", "static"
 * and "game". Each can be replaced through its setter.
 */
using BRITEVEX.Machines.Slots.Games.Common.BetSelection.Contract;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    public class BetSelectionPopupStateContext : IBetSelectionPopupStateContext
	{
		private string _showState = "show";
		private string _hideState = "hide";
		private string _staticState = "static";
		private string _gameState = "game";

		public string ShowState
		{
			get { return _showState; }
			set { _showState = value; }
		}

		public string HideState
		{
			get { return _hideState; }
			set { _hideState = value; }
		}

		public string StaticState
		{
			get { return _staticState; }
			set { _staticState = value; }
		}

		public string GameState
		{
			get { return _gameState; }
			set { _gameState = value; }
		}
	}
}
