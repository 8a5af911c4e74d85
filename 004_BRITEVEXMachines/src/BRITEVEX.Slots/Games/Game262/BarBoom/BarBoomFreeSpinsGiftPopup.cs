/*
 * A popup announcing free spins, built from a scene resource and set up through chained calls.
 * WithFreespinsCount writes the count as invariant-culture digits. WithFreespinsGift and
 * WithFreespinsLeft switch the pages object to its gift or left state. The start button closes the
 * popup with Unit.Nothing.
 */
using System.Globalization;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.UI;
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
	[MachinesSceneResource("popups/gift_freespins/scene.object")]
	internal class BarBoomFreeSpinsGiftPopup : Popup<Unit>
	{
		private readonly TextSceneObject _freespinText;
		private readonly SceneObject _pages;

		public BarBoomFreeSpinsGiftPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			// Elements are looked up by id once here, then reused by the chained setters.
			_freespinText = _sceneObject.FindById<TextSceneObject>("freespin_text");
			_pages = _sceneObject.FindById<SceneObject>("pages");

			var button = _sceneObject.FindById<Button>("start");
			button.Clicked += HidePopup;
		}

		private void HidePopup()
		{
			DoClose(Unit.Nothing);
		}

		public BarBoomFreeSpinsGiftPopup WithFreespinsCount(int count)
		{
			_freespinText.Text = count.ToString(CultureInfo.InvariantCulture);
			return this;
		}

		public BarBoomFreeSpinsGiftPopup WithFreespinsGift()
		{
			_pages.ToState("gift");
			return this;
		}

		public BarBoomFreeSpinsGiftPopup WithFreespinsLeft()
		{
			_pages.ToState("left");
			return this;
		}
	}
}
