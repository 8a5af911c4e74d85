/*
 * Runs the pick-a-button emerald city minigame popup. When the popup is configured, it shows the
 * starting pool size. A click reveals the chosen multiplier and counts the pool text up to the new
 * prize pool. The finish sequence then reveals the remaining multipliers on the unpicked buttons
 * as dimmed losers. _initPool is shared state: it is both the counter's starting value and the
 * source of the number format SetWinText uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game289 {
	[MachinesSceneResource("popups/freespins2/scene.object")]
    public class EnchantedOzEmeraldCityPopup : ScatterMinigamePopup {
        /// <summary>
        /// These are all text objects with id "emerald_win", and they are always written together.
        /// </summary>
        private readonly List<TextSceneObject> _emeraldWinTxt;
        private double _initPool;

        public EnchantedOzEmeraldCityPopup(SceneObject rootSceneObject) : base(rootSceneObject) {
            _emeraldWinTxt = RootSceneObject.FindAllById<TextSceneObject>("emerald_win");
        }

        protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult) {
            SetButtonValues(PressedButton, clickResult.ProgressiveMultiplier, false);
            await PressedButton.PostStateMachineEventAsync("win");
            await AnimateUiPanel(clickResult);
        }

        protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults) {
            var result = clickResults[0];
            // This keeps the scatter features whose multiplier does not pass the
            // IsInsignificant(0.01) check against the clicked result's multiplier, which leaves
            // out the value already revealed.
            var features = result.ScatterFeatures.Where(f => !(f.ProgressiveMultiplier - result.ProgressiveMultiplier).IsInsignificant(0.01)).ToList();

            var featureIndex = 0;

            // There must be at least one remaining feature per unselected button, because
            // featureIndex walks features in button order.
            foreach (var button in UnselectedButtons) {
                var unclickedButton = button;
                var feature = features[featureIndex];

                SetButtonValues(unclickedButton, feature.ProgressiveMultiplier, true);
                featureIndex++;

                // Every button except the last is dimmed without waiting, so the buttons animate
                // together. Only the final dim is awaited before the sequence completes.
                if (UnselectedButtons.IndexOf(button) != UnselectedButtons.Count - 1) {
                    unclickedButton.PostStateMachineEvent("dimmed");
                } else {
                    await unclickedButton.PostStateMachineEventAsync("dimmed");
                }
            }
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response) {
            _initPool = response.MinigamePoolSize;
            SetMultipleTextboxesText(_emeraldWinTxt, "{0}", _initPool.ToCommaSeparatedStringWithFractional());
        }

        /// <summary>
        /// The "win_gift" text shows the multiplier with an X prefix, for example X3. isLose
        /// selects the "item_cont_lose" container instead of "item_cont".
        /// </summary>
        private static void SetButtonValues(Button button, double multiplier, bool isLose) {
            SetMultipleTextboxesText(button.FindAllById<TextSceneObject>("win_gift"), "X{0}", multiplier);

            // The event name uses the integer part of the multiplier, so 3.0 gives "item_3" and
            // 2.5 gives "item_2".
            var itemImg = string.Format("item_{0}", (int) multiplier);
            var itemCont = button.BFSearch<SceneObject>(isLose ? "item_cont_lose" : "item_cont");
            itemCont.PostStateMachineEvent(itemImg);
        }

        private async Task AnimateUiPanel(SpinMiniGameWinResponse clickResult) {
            var uiPanel = RootSceneObject.BFSearch<SceneObject>("ui_panel");
            // The counter runs for half the enter-action duration of the panel's "win" state,
            // going from _initPool to ProgressivePrizePool. It is started without awaiting, so it
            // plays alongside the awaited "win" state event.
            var interpolate = new InterpolateAction<double>().WithParameters(uiPanel.StateMachine.FindStateById("win").EnterAction.Duration / 2, _initPool,
                clickResult.ProgressivePrizePool, LinearInterpolationDouble);
            interpolate.ValueChange += SetWinText;
            new ActionActivator(Game, interpolate).Start();
            await uiPanel.PostStateMachineEventAsync("win");
        }

        /// <summary>
        /// The format depends on _initPool, not on the animated number. A whole pool such as 1500
        /// shows integers. If the pool has a fraction with one decimal digit, for example 12.5
        /// (0.5*100=50, and 50%10=0), the text uses N1. Otherwise, for example 12.25 (25%10=5), it
        /// uses N2.
        /// </summary>
        private void SetWinText(double number) {
            int whole = (int) _initPool;
            double fractional = _initPool - whole;

            if (fractional < 0.000001) {
                SetMultipleTextboxesText(_emeraldWinTxt, "{0}", ((int) number).ToCommaSeparatedString());
            } else {
                SetMultipleTextboxesText(_emeraldWinTxt, "{0}", number.ToString(((fractional * 100) % 10 < 0.000001) ? "N1" : "N2", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// This is linear interpolation, where amount 0 yields value1 and amount 1 yields value2.
        /// For example, (100, 200, 0.25) gives 125.
        /// </summary>
        private static double LinearInterpolationDouble(double value1, double value2, float amount) {
            return value1 + (value2 - value1) * amount;
        }
    }
}
