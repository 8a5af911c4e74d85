/*
 * Runs a three-item pick minigame over the reels. StartMinigameAnimationAsync places each item on
 * its scatter row, opens the scene and enables the buttons. A click disables them, sends the
 * picked index through the requestor, then plays the win, dim and finish steps in turn.
 * WaitForResult must be called before the pick finishes, or the response is never delivered to a
 * waiting task. ScatterExited then returns the items, labels, sound, render and fade objects to
 * their resting states.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Tools.UI;

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestScatterMinigames
{
    internal class BrewfestReelScatterMinigame
    {   
        /// <summary>
        /// Filled with indices 0 to ScatterCount - 1 to look up each item by id.
        /// </summary>
        private const string ScatterObjectName = "fs_item_{0}";
        private const int ScatterCount = 3;

        private const int FinishDelay = 2*1000;

        /// <summary>
        /// Created by WaitForResult and completed by ButtonClicked, with null when the request
        /// returned null.
        /// </summary>
        private TaskCompletionSource<SpinMiniGameWinResponse> _taskCompletionSource;
        private readonly Slots.Components.ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        private readonly int _scatterIconIndex;
        private readonly SceneObject _scatterFade;
        private readonly SceneObject _scatterRender;
        private readonly SceneObject _bgSound;
        private Button PressedButton;
        /// <summary>
        /// Always holds ScatterCount items in index order; button positions match item positions
        /// only when every item has a Button.
        /// </summary>
        private readonly List<SceneObject> _scatterItems = new List<SceneObject>(ScatterCount);
        private readonly List<Button> _buttons = new List<Button>(ScatterCount);

        public BrewfestReelScatterMinigame(SceneObject rootScene, Slots.Components.ScatterMinigameRequestorComponent scatterMinigameRequestor, int scatterIconIndex)
        {
            _scatterMinigameRequestor = scatterMinigameRequestor;
            _scatterIconIndex = scatterIconIndex;

            _scatterFade = rootScene.BFSearch<SceneObject>("fs_minigame_fade");
            _scatterRender = rootScene.BFSearch<SceneObject>("fs_minigame_render_states");
            _bgSound = rootScene.BFSearch<SceneObject>("fs_minigame_bg_sound");

            for (var i = 0; i < ScatterCount; ++i)
            {
                var scatterObject = rootScene.FindById<SceneObject>(FastString.Make(string.Format(ScatterObjectName, i)));
                var btn = scatterObject.Components.All.OfType<Button>().FirstOrDefault();

                if (btn != null)
                {
                    // Added before ButtonClicked so that PressedButton is already set when
                    // ButtonClicked reads it, since multicast handlers run in subscription order.
                    btn.Clicked += () => PressedButton = btn;
                    btn.Clicked += ButtonClicked;
                    _buttons.Add(btn);
                }

                _scatterItems.Add(scatterObject);
            }
        }

        private async void ButtonClicked()
        {
            // Disabling every button first stops a second pick from starting another request.
            foreach (var button in _buttons)
                button.IsTouchable = false;

            var buttonIndex = _buttons.IndexOf(PressedButton);

            var response = await _scatterMinigameRequestor.DoRequest(buttonIndex);
            // A null response skips all animations but is still passed on to the waiting task.
            if (response != null)
            {
                await StartWinAnimationAsync(response, buttonIndex);
                await StartLoseAnimantionAsync(response, buttonIndex);
                await StartFinishSequence();
            }

            if(_taskCompletionSource != null)
                _taskCompletionSource.SetResult(response);
        }

        public Task<SpinMiniGameWinResponse> WaitForResult()
        {
            _taskCompletionSource = new TaskCompletionSource<SpinMiniGameWinResponse>();

            return _taskCompletionSource.Task;
        }

        /// <summary>
        /// The buttons become touchable only after the render's open event completes and the items
        /// switch to idle.
        /// </summary>
        public async Task StartMinigameAnimationAsync(List<List<int>> viewReels)
        {
            SetRowPositions(viewReels);

            _bgSound.PostStateMachineEvent("play");

            foreach (var item in _scatterItems)
                item.PostStateMachineEvent("open");
            
            _scatterFade.PostStateMachineEvent("show");

            await _scatterRender.PostStateMachineEventAsync("open");

            foreach (var item in _scatterItems)
                item.PostStateMachineEvent("idle");

            foreach (var button in _buttons)
                button.IsTouchable = true;
        }

        private Task StartWinAnimationAsync(SpinMiniGameWinResponse response, int selectedIndex)
        {
            SetScatterValues(response);

            return _scatterItems[selectedIndex].PostStateMachineEventAsync("win");
        }

        private Task StartLoseAnimantionAsync(SpinMiniGameWinResponse response, int selectedIndex)
        {
            for (var i = 0; i < _scatterItems.Count; ++i)
            {
                if (i != selectedIndex)
                    _scatterItems[i].PostStateMachineEvent("dim");
            }

            // The first item's dim duration is used as the wait for all items.
            return GameTimer.Wait((int)_scatterItems.First().FindStateDuration("dim"));
        }

        private Task StartFinishSequence()
        {
            return GameTimer.Wait(FinishDelay);
        }

        /// <summary>
        /// This is async void, so StartWinAnimationAsync resumes at the first await: "win" is
        /// posted right after the "static" events, and the labels change only after the static
        /// duration. features.Length must not exceed the item count.
        /// </summary>
        private async void SetScatterValues(SpinMiniGameWinResponse response)
        {
            var features = response.ScatterFeatures;

            foreach (var item in _scatterItems)
                item.PostStateMachineEvent("static");

            await GameTimer.Wait((int)_scatterItems.First().FindStateDuration("static"));

            for (var i = 0; i < features.Length; i++)
                PostStateMachineEvent(_scatterItems[i].FindAllById<SceneObject>("glass_labels"), GetStateByFeature(features[i]));
        }

        /// <summary>
        /// Ids 0 and 1 map to named label states; any other id falls back to happy_hour.
        /// </summary>
        private string GetStateByFeature(ScatterFeature feature)
        {
            switch (feature.Id)
            {
                case 0:
                    return "beer_buddy";
                case 1:
                    return "sticky_beer";
                default:
                    return "happy_hour";
            }
        }

        /// <summary>
        /// Button touchability is not restored here; it stays off until StartMinigameAnimationAsync
        /// runs again.
        /// </summary>
        public void ScatterExited()
        {
            foreach (var item in _scatterItems)
            {
                item.PostStateMachineEvent("default");

                PostStateMachineEvent(item.FindAllById<SceneObject>("glass_labels"), "default");
            }

            _bgSound.PostStateMachineEvent("stop");
            _scatterRender.PostStateMachineEvent("default");
            _scatterFade.PostStateMachineEvent("hide");
        }

        /// <summary>
        /// Item k reads reel 2k, so the three items sit on reels 0, 2 and 4, and viewReels needs at
        /// least five reels. For example, viewReels[2] = [5, 9, 7] with scatter index 9 posts row_1
        /// to the second item. A reel without the icon falls back to row_0.
        /// </summary>
        private void SetRowPositions(List<List<int>> viewReels)
        {
            var reelIndex = 0;
            foreach (var item in _scatterItems)
            {
                var rowIndex = viewReels[reelIndex].IndexOf(_scatterIconIndex);

                item.BFSearch<SceneObject>("fs_open")
                    .PostStateMachineEvent(string.Format("row_{0}", rowIndex >= 0 ? rowIndex : 0));

                reelIndex += 2;
            }
        }

        private void PostStateMachineEvent(IEnumerable<SceneObject> elements, string state)
        {
            foreach (var item in elements)
                item.PostStateMachineEvent(state);
        }
    }
}
