/*
 * Reveals the result of a free-spin scatter pick among five buttons. The picked button receives
 * the shared win video and its free-spin count. Every other button is dimmed with its own feature.
 * The popup then shows the extra icon and free-spin value and switches its text. Once the start
 * button reaches "up", a tap on it ends the scatter and unhooks itself.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.ScatterMinigame.FreeSpins;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionScatterFreeSpinPopupScene : AbstractScatterPopupScene
    {
        /// <summary>
        /// The base class receives the button count and the naming template for the buttons.
        /// </summary>
        public SilverLionScatterFreeSpinPopupScene() : base(ButtonsCount, "item_{0}") { }

        private const string FreespinTextName = "freespins_text";
		private const int ButtonsCount = 5;

		public override async Task ShowResultAsync (int index, ScatterFeature[] resultIDs)
        {
            // `index` must be valid for `resultIDs`, and the loop below reads `resultIDs[i]` for
            // every button, so the array needs at least `Buttons.Length` entries.
            ScatterFeature feat = resultIDs[index];
		    Button startBtn;

		    await ShowWinAsync(index, feat);

            for (int i = 0; i < Buttons.Length; i++)
		    {
		        if (i != index)
		            ShowDim(i, resultIDs[i]);
		    }

            PopupScene.FindById<SceneObject>("extra_icon").PostStateMachineEvent($"extra_{feat.Id}");
		    PopupScene.FindById<TextSceneObject>("freespins_value").Text =
                feat.FreeSpins.ToString(System.Globalization.CultureInfo.InvariantCulture);
		    startBtn = PopupScene.FindById<Button>("start");
            // Both transitions are awaited before `TouchUp` is subscribed, so taps during the
            // animation do nothing.
            await PopupScene.FindById<SceneObject>("txt").PostStateMachineEventAsync("txt2");
		    await startBtn.PostStateMachineEventAsync("up");
		    startBtn.TouchUp += ClosePopup;
        }

	    private void ClosePopup(SceneObject btn, Touch t0, Touch t1)
	    {
	        // Unsubscribing first makes a second tap unable to call `EndScatter` again.
	        btn.TouchUp -= ClosePopup;
            EndScatter();
        }

        private async Task ShowWinAsync (int index, ScatterFeature feature)
		{
			SceneObject button = Buttons[index];
			var winVideo = PopupScene.BFSearch<SceneObject>("win_video");

			// `InvariantCulture` keeps the number's formatting independent of the device locale.
			SetObjectChildTexts(button, FreespinTextName, feature.FreeSpins.ToString(
                System.Globalization.CultureInfo.InvariantCulture));
			// "win_video" is found by search and moved into the picked button's placeholder, so it
			// ends up under that button only.
			winVideo.SceneParent.RemoveChild(winVideo);
		    button.FindById<SceneObject>("win_placeholder").AddChild(winVideo);
			winVideo.Model.Position = button.Model.Origin;

			winVideo.PostStateMachineEvent($"win_{feature.Id}");
			await button.PostStateMachineEventAsync("win");
		}

		private void ShowDim (int index, ScatterFeature feature)
		{
			SceneObject button = Buttons[index];
            SetObjectChildTexts(button, FreespinTextName, feature.FreeSpins.ToString(System.Globalization.CultureInfo.InvariantCulture));
			button.FindById<SceneObject>("dimmed_coin").PostStateMachineEvent($"dim_{feature.Id}");
			button.PostStateMachineEvent("dimmed");
		}
	}
}
