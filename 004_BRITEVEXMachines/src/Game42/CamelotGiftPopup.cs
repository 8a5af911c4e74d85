/*
 * Shows the free-spins gift popup. One of two builder methods writes the spin text and sends a
 * page event, and the "start" button closes the popup with Unit.Nothing.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
	[MachinesSceneResource("popups/gift_freespins/scene.object")]
	class CamelotGiftPopup : Popup<Unit>
	{
		private readonly TextSceneObject _text;
		private SceneObject _pages;

		public CamelotGiftPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			_text = _sceneObject.BFSearch<TextSceneObject>("spins_win_text");
			_pages = _sceneObject.BFSearch<SceneObject>("gift_freespins");

			_sceneObject.BFSearch<Button>("start").Clicked += () => DoClose(Unit.Nothing);
		}

		/// <summary>
		/// Both builders write the same text object and post an event to the same pages object, so
		/// whichever is called last sets what is shown.
		/// </summary>
		public CamelotGiftPopup WithFreeSpinCount(string text)
		{
			_text.Text = text;
			_pages.PostStateMachineEvent("freespins_left");
			return this;
		}

		public CamelotGiftPopup WithGiftSpinCount(string text)
		{
			_text.Text = text;
			_pages.PostStateMachineEvent("freespins_gift");
			return this;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Content is unloaded only on the disposing path, after base disposal.
			if (disposing)
				ContentManager.UnLoad();
		}
	}
}
