/*
 * Start-free-spins popup that picks its page animation by posting a state-machine event to the
 * "pages" child, which is found by breadth-first search at construction.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game279
{
	class ImmortalWinsGiftSpinsPopup : StartFreeSpinPopup
	{
		private SceneObject _pages;

		public ImmortalWinsGiftSpinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			_pages = rootSceneObject.BFSearch<SceneObject>(FastString.Make("pages"));
		}

		public StartFreeSpinPopup WithState(GiftType state)
		{
			// Any other GiftType posts nothing, and this is still returned for chaining.
			switch (state)
			{
				case GiftType.StartFreeSpins:
					_pages.PostStateMachineEvent(FastString.Make("won_gift"));
					break;
				case GiftType.StartGiftSpins:
					_pages.PostStateMachineEvent(FastString.Make("gift_start"));
					break;
			}

			return this;
		}
	}
}
