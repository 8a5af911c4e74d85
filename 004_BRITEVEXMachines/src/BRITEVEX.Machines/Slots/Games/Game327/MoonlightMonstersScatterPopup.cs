/*
 * Runs a pick-one scatter popup whose shared state must be filled in a set order.
 * ConfigurePopupComponents first looks up the tooltip, the winner overlay and two dim overlays in
 * the scene. ProcessButtonClick then stores the pressed button's index, reveals a character on
 * each button and plays the winner animations. ProcessFinishSequence reads that stored index to
 * dim every other button, then holds the screen for 4000 ms. ToStateName turns feature ids into
 * the animation state names used by both steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    internal class MoonlightMonstersScatterPopup : ScatterMinigamePopup
    {
        private SceneObject _tooltip;
        private SceneObject _winner;
        /// <summary>
        /// Holds two overlays, one for each non-winning button, so the finish sequence expects at
        /// most three scatter features.
        /// </summary>
        private SceneObject[] _dim;

        public MoonlightMonstersScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
            _tooltip = RootSceneObject.BFSearch<SceneObject>("tooltip");
            _winner = RootSceneObject.BFSearch<SceneObject>("win_item");
            _dim = new []
            {
                RootSceneObject.BFSearch<SceneObject>("dim_0"),
                RootSceneObject.BFSearch<SceneObject>("dim_1")
            };
        }

        /// <summary>
        /// Set on click and read in ProcessFinishSequence, so the click must be processed before
        /// the finish sequence runs.
        /// </summary>
        private int _winnerIndex;

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            _winnerIndex = Buttons.IndexOf(PressedButton);
            _winner.Model.Position = Buttons[_winnerIndex].Model.Position;
            // Feature i is shown on button i, so the order of ScatterFeatures decides which
            // character each button reveals.
            for (var i = 0; i < clickResult.ScatterFeatures.Length; i++)
            {
                StateHelpers.ToState(
                    Buttons[i].BFSearch<SceneObject>("characters"),
                    ToStateName(clickResult.ScatterFeatures[i].Id));
            }

            await StateHelpers.ToStateAsync(_tooltip, "anim");

            await StateHelpers.ToStateAsync(PressedButton, "open");
            // Shows the first feature whose FreeSpins equals the won count; First throws
            // InvalidOperationException if no feature matches.
            await StateHelpers.ToStateAsync(_winner, ToStateName(clickResult.ScatterFeatures.First(p => p.FreeSpins == clickResult.WinFreeSpinsCount).Id));
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            var dimIndex = 0;
            var list = new List<Task>();
            for (var i = 0; i < clickResults[0].ScatterFeatures.Length; i++)
            {
                // Skips the winner; for example, with winner index 1 the buttons at index 0 and 2
                // get overlays 0 and 1.
                if (i != _winnerIndex)
                {
                    _dim[dimIndex].Model.Position = Buttons[i].Model.Position;
                    list.Add(StateHelpers.ToStateAsync(Buttons[i], "dim"));
                    list.Add(StateHelpers.ToStateAsync(_dim[dimIndex], ToStateName(clickResults[0].ScatterFeatures[i].Id)));
                    dimIndex++;
                }
            }

            // The dim animations for all buttons start together and are awaited as one group.
            await Task.WhenAll(list);

            await GameTimer.Wait(4000);
        }

        private string ToStateName(int id)
        {
            switch (id)
            {
                case 0:
                    return "doctor";
                case 1:
                    return "frank";
                // Any id other than 0 or 1, such as 2 or 7, maps to "dracula".
                default:
                    return "dracula";
            }
        }
    }
}
