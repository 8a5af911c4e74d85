/*
 * Runs a pick-one scatter minigame popup. The pressed button's position indexes the response's
 * ScatterFeatures to decide the win, and each label shows the line bet times a multiplier.
 * ConfigurePopupComponents must run before any label is set, because SetButtonValues reads the
 * stored bet. ProcessButtonClick plays the chosen win; then ProcessFinishSequence reveals the
 * other values, waits, and plays the out state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Processor;
using SYDENOR.Common.Configuration;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.NetworkClient;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using Button = Evtero.SceneV2.Widgets.Button;
using SceneObject = Evtero.Scene.SceneObject;

namespace BRITEVEX.Machines.Slots.Games.Game332.ScatterMinigames
{
    [MachinesSceneResource("popups/wendy/scene.object")]
    public class WendyPopup : ScatterMinigamePopup
    {
        /// <summary>
        /// Both delays go to GameTimer.Wait. FireworksDelay times when the fireworks start inside
        /// the win-all animation, and FinishDelay holds the revealed board before the out state.
        /// </summary>
        private const int FinishDelay = 3000;
        private const int FireworksDelay = 1000;

        private const string WinState = "win";
        private const string DimWinState = "dim_win";
        private const string WinAllState = "win_all";
        private const string DimWinAllState = "dim_win_all";
        private const string FadeOutState = "fade_out";
        private const string OutState = "out";

        private const string PickAThimbleKey = "pick_a_thimble";
        private const string ItemSoundKey = "item_sound";
        private const string FireworksKey = "fireworks";
        private const string AnimState = "anim";

        private readonly SceneObject _rootSceneObject;
        private readonly SceneObject _pickAThimble;
        private readonly SceneObject _itemSound;
        private readonly SceneObject _fireworks;
        private BRITEVEX.Machines.Networking.Model.Bet _bet;

        public WendyPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _rootSceneObject = rootSceneObject;
            _pickAThimble = rootSceneObject.BFSearch<SceneObject>(PickAThimbleKey);
            _itemSound = rootSceneObject.BFSearch<SceneObject>(ItemSoundKey);
            _fireworks = rootSceneObject.BFSearch<SceneObject>(FireworksKey);
        }

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            var buttonIndex = Buttons.IndexOf(PressedButton);
            // The multiplier comes from the feature at the pressed button's position, so Buttons
            // and ScatterFeatures must share the same order. For example, pressing the third
            // button with multipliers [2,5,10] sets 10.
            clickResult.WinBetMultiplier = clickResult.ScatterFeatures[buttonIndex].BetMultiplier;
            var maxWin = clickResult.ScatterFeatures.Max(f => f.BetMultiplier);
            SetButtonValues(PressedButton, clickResult.WinBetMultiplier);
            _itemSound.PostStateMachineEvent(WinState);
            _pickAThimble.PostStateMachineEvent(FadeOutState);
            // Only a press equal to the highest multiplier plays win_all, and a tie at the maximum
            // counts as well.
            if (clickResult.WinBetMultiplier < maxWin)
                PressedButton.PostStateMachineEvent(WinState);
            else
            {
                // The win-all animation starts without being awaited, so the fireworks can fire
                // after FireworksDelay while it runs. The method then waits for that animation to
                // end.
                var winAnimationTask = PressedButton.PostStateMachineEventAsync(WinAllState);
                await GameTimer.Wait(FireworksDelay);
                _fireworks.PostStateMachineEvent(AnimState);
                await winAnimationTask;
            }
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            // Only the first response is used, so the list must not be empty. Its WinBetMultiplier
            // was already set by ProcessButtonClick.
            var spinResult = clickResults[0];
            var pressedIndex = Buttons.IndexOf(PressedButton);
            var maxWin = spinResult.ScatterFeatures.Max(f => f.BetMultiplier);
            var isBigWin = spinResult.WinBetMultiplier == maxWin;
            if (isBigWin)
                await ShowBigWinAnimation(spinResult.ScatterFeatures, pressedIndex);
            else
                ShowWinAnimation(spinResult.ScatterFeatures, pressedIndex, maxWin);
            await GameTimer.Wait(FinishDelay);
            _rootSceneObject.PostStateMachineEvent(OutState);
            await GameTimer.Wait((int)_rootSceneObject.FindStateDuration(OutState));
        }

        private void ShowWinAnimation(ScatterFeature[] features, int selectedIndex, int maxWin)
        {
            var currentIndex = 0;
            // Drops the pressed button's feature and assumes UnselectedButtons lists the remaining
            // buttons in Buttons order. For example, [2,5,10] with index 1 pressed gives [2,10]:
            // the first other button shows 2 with dim_win and the second shows 10 with
            // dim_win_all. Having more unselected buttons than remaining features would throw.
            var filteredFeatures = features.Where((_, i) => i != selectedIndex).ToList();
            foreach (var button in UnselectedButtons)
            {
                var feature = filteredFeatures[currentIndex];
                SetButtonValues(button, feature.BetMultiplier);
                ++currentIndex;
                button.PostStateMachineEvent(feature.BetMultiplier < maxWin ? DimWinState : DimWinAllState);
            }
        }

        private async Task ShowBigWinAnimation(ScatterFeature[] features, int selectedIndex)
        {
            // The first button's win state length sets both the pause before the reveal and the
            // pause between groups.
            var lightStateDuration = (int)Buttons.First().FindStateDuration(WinState);
            await GameTimer.Wait(lightStateDuration);
            for (var currentIndex = 0; currentIndex < features.Length; ++currentIndex)
            {
                if (currentIndex != selectedIndex)
                {
                    SetButtonValues(Buttons[currentIndex], features[currentIndex].BetMultiplier);
                    Buttons[currentIndex].PostStateMachineEvent(WinState);
                }
                // Buttons are revealed in groups of three. After indexes 2, 5, 8 and so on, the
                // item sound is reset to default and replayed, and the pause is skipped after the
                // last index.
                if ((currentIndex + 1) % 3 == 0)
                {
                    await _itemSound.PostStateMachineEventAsync("default");
                    _itemSound.PostStateMachineEvent(WinState);
                    if (currentIndex != features.Length - 1)
                        await GameTimer.Wait(lightStateDuration);
                }
            }
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
            _bet = response.Bet;
        }

        private void SetButtonValues(Button button, int betMultiplier)
        {
            // Writes Lines × multiplier to every score text in the button; for example, 20 lines
            // at multiplier 5 gives 100 before formatting.
            SetMultipleTextboxesText(button.FindAllById<TextSceneObject>("score"), "{0}", ((double)_bet.Lines * betMultiplier).ToCommaSeparatedStringWithFractional());
        }
    }
}
