/*
 * Immutable pair returned when the scatter popup closes: the index of the picked item and the
 * server win response, which stays null unless a request succeeded.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.ScatterMinigame.FreeSpins
{	
	public class ScatterFreeSpinPopupResult
    {
        public int Selection
        {
            get;
            private set;
        }

		public SpinMiniGameWinResponse Response
		{
			get;
			private set;
		}

        public ScatterFreeSpinPopupResult(int selection, SpinMiniGameWinResponse response)
        {
            Selection = selection;
			Response = response;
        }
    }
}
