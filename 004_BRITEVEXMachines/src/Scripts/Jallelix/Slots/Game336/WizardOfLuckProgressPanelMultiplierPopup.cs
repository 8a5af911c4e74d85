/*
 * Plays the reveal of a multiplier pick popup. ShowResult first awaits ShowWinAnimation, which
 * animates the pressed button in its indexed win state, flies an effect to the total-win area and
 * shows the prize pool. It then labels the other buttons with the multipliers that were not won
 * and holds for 4000 ms. Multipliers map to state suffixes 1 to 3 through a shared lookup table.
 */
namespace BRITEVEX.Machines.Slots.Games.Game336
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Components.ProgressPanel;

    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.SceneV2.DataBinding.Helpers;
    using Evtero.SceneV2.Widgets;
    using Evtero.UnityEditor.Ext;

    using Networking.Model;

    internal class WizardOfLuckProgressPanelMultiplierPopup : ProgressPanelMultiplierPopup
    {

        readonly SceneObject _flyObj;
        readonly SceneObject _itemSound;
        readonly SceneObject _totalWinOrigin;
        readonly SceneObject _fireworks;
        readonly SceneObject _rt;
        readonly SceneObject _itemRt;
        readonly SceneObject _shine;
        /// <summary>
        /// Maps an exact multiplier to a state suffix, so 3 gives 1 and 4 gives 2; values above 5
        /// bypass this table in GetStateIndex.
        /// </summary>
        readonly List<Tuple<double, int>> _statesIndexes = new List<Tuple<double, int>>
        {
            new Tuple<double, int>(3, 1), new Tuple<double, int>(4, 2), new Tuple<double, int>(5, 3)
        };
        public WizardOfLuckProgressPanelMultiplierPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _flyObj = _scene.FindById<SceneObject>("fly_obj");
            _itemSound = _scene.FindById<SceneObject>("item_sound");
            _totalWinOrigin = _scene.FindById<SceneObject>("totalwin_origin");
            _fireworks = _scene.FindById<SceneObject>("win_fireworks");
            _rt = _scene.FindById<SceneObject>("Rt_stm");
            _itemRt = _scene.FindById<SceneObject>("Rt_potion_stm");
            _shine = _scene.FindById<SceneObject>("totalwin_shine");
        }

        protected override async Task ShowResult(SpinMiniGameWinResponse response)
        {
            await ShowWinAnimation(response);
            // Drops every feature whose multiplier matches the won one within 1e-5, leaving the
            // unrevealed values in response order.
            List<ScatterFeature> progresses = response.ScatterFeatures.Where(f => Math.Abs(f.ProgressiveMultiplier - response.ProgressiveMultiplier) > 1e-5f).ToList();
            // Needs at least as many leftover features as items, because the i-th item takes the
            // i-th leftover multiplier.
            for (int i = 0; i < _items.Count; i++)
            {
                double multiplier = progresses[i].ProgressiveMultiplier;
                AbstractButton button = _items[i];
                button.PostStateMachineEvent(GetIndexedState(Names.Lose_State, multiplier));
                button.FindByType<TextSceneObject>().First().Text = string.Format(Names.Button_Text_Pattern, multiplier);
            }
            await GameTimer.Wait(4000);
        }

        protected override async Task ShowWinAnimation(SpinMiniGameWinResponse response)
        {
            int index = GetStateIndex(response.ProgressiveMultiplier);
            // Above 4, the sound event names the position of the first matching feature in
            // ScatterFeatures, so a won 5 at position 2 posts wizard_2. Lower wins use the generic
            // win sound plus the potion animation.
            if (response.ProgressiveMultiplier > 4)
                _itemSound.PostStateMachineEvent($"wizard_{Array.IndexOf(response.ScatterFeatures, response.ScatterFeatures.First(f => Math.Abs(f.ProgressiveMultiplier - response.ProgressiveMultiplier) < 1e-5f))}");
            else
            {
                _itemSound.PostStateMachineEvent("win");
                _itemRt.PostStateMachineEvent($"anim_win_{index}");
            }
            string winState = $"{Names.Win_State}_{index}";
            _rt.PostStateMachineEvent("anim");
            _pressedButton.PostStateMachineEvent(winState);

            _pressedButton.FindByType<TextSceneObject>().First().Text = string.Format(Names.Button_Text_Pattern, response.ProgressiveMultiplier);
            // Waits 80% of the win state's duration, so the fly effect starts before that state
            // ends.
            await _scene.WaitAsync(_pressedButton.FindStateDuration(winState) * 0.8f);
            _flyObj.PostStateMachineEvent("anim");
            // The prize text, shine and fireworks update only after this move completes.
            await _flyObj.MoveAsync(_totalWinOrigin, 500, _pressedButton);
            _flyObj.PostStateMachineEvent("default");
            _totalWinText.Text = response.ProgressivePrizePool.ToCommaSeparatedStringWithFractional();
            _shine.PostStateMachineEvent("anim");
            _fireworks.PostStateMachineEvent("anim");
        }

        string GetIndexedState(string state, double multiplier) => $"{state}_{GetStateIndex(multiplier)}";

        /// <summary>
        /// Every value above 5 uses suffix 3. Any other value must equal 3, 4 or 5 within 1e-5,
        /// otherwise First finds no match and throws.
        /// </summary>
        int GetStateIndex(double multiplier) => multiplier > 5 ? 3 : _statesIndexes.First(i => Math.Abs(i.Item1 - multiplier) < 1e-5f).Item2;

    }
}
