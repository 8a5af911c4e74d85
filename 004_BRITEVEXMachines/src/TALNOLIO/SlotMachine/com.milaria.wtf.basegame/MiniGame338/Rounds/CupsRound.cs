/*
 * Runs a cup-picking round. Picks are sent one at a time to a Processor, and each result is shown
 * on the chosen cup. Negative amounts mark multiplier picks, which let the player keep picking
 * until a non-negative amount ends the round. The remaining cups are then revealed before the
 * background sound stops. ProcessRestore redraws earlier picks and leaves only unpicked cups
 * touchable. It relies on Init having created _selectedIndexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame338.Rounds
{
    internal class CupsRound : SceneBase
    {
        /// <summary>
        /// The five cup buttons, shared by the selection and the touch toggling in ProcessRestore.
        /// </summary>
        List<Button> _buttons;
        Selection _itemsSelection;
        /// <summary>
        /// Indexes already picked or restored; the reveal step skips these so picked cups keep
        /// their shown result.
        /// </summary>
        List<int> _selectedIndexes;
        SceneObject _bgSound;

        protected override string ScenePath => "bonus/round/scene.object";

        protected override void OnInitialize()
        {
            // Looks up five buttons from the "item_{0}" pattern; the reveal loop later reads cups
            // item_0 to item_4 by the same pattern.
            _buttons = Scene.Select<Button>("item_{0}", 5).ToList();
            _itemsSelection = new Selection(_buttons);
            _bgSound = Scene.ById("bg_sound");
        }

        protected override void Init()
        {
            ToggleBgSound(true);
            // Reset on every Init so picks from a previous run are not treated as already chosen.
            _selectedIndexes = new List<int>();
        }

        void ToggleBgSound(bool enabled) =>
            _bgSound.ToState(enabled ? "on" : "off");

        public async Task WaitForResult(Processor processor)
        {
            var converter = new PickConverter();

            var isLoop = true;
            PickDto dto = null;
            SelectionResult result = await _itemsSelection.SelectionResult();
            SelectionResult selectionResult;

            do
            {
                dto = await processor.Process(result, converter);

                _selectedIndexes.Add(result.SelectedIndex);

                // A negative amount marks a multiplier pick and is shown negated: LevelAmount -3
                // shows 3 in multiplier_text with state win_picks_0, while 40 shows 40 in result
                // with state win_0.
                var isMulriplier = dto.LevelAmount < 0;
                result.SelectedObject.ToState(isMulriplier ? "win_picks_0" : "win_0");
                SetCupText(result.SelectedObject, isMulriplier, isMulriplier ? -dto.LevelAmount : dto.LevelAmount);

                // Assigns isLoop and tests it at once; a non-multiplier pick ends the loop, and
                // dto keeps that last response for the reveal below.
                if (!(isLoop = isMulriplier))
                    continue;

                selectionResult = await _itemsSelection.SelectionResult();
                result = selectionResult;
            }
            while (isLoop);

            // Stops further picks before the reveal animation.
            _itemsSelection.Unsubscribe();

            await Scene.WaitAsync(3500f);

            for (int i = 0; i < 5; i++)
            {
                if (_selectedIndexes.Contains(i))
                    continue;

                var button = Scene.ById<Button>(string.Format("item_{0}", i));
                var amount = dto.Values[i];
                // For amount 50 this is true, so 50 goes to result and the cup goes to dim. For -2
                // it is false, so 2 goes to multiplier_text with dim_picks, and 0 takes that
                // second branch too.
                var isNegative = amount > 0;
                SetCupText(button, !isNegative, isNegative ? amount : -amount);
                button.ToState(isNegative ? "dim" : "dim_picks");
            }

            await Scene.WaitAsync(3000f);

            ToggleBgSound(false);
        }

        /// <summary>
        /// Chooses which text child receives the value: multiplier_text for multiplier picks,
        /// result otherwise.
        /// </summary>
        static void SetCupText(ComplexGameComponent cup, bool isMultiplier, long value) =>
            cup.FindById<TextSceneObject>(isMultiplier ? "multiplier_text" : "result").ChangeText(value);

        Button ItemPath(int s) => Scene.ById<Button>(string.Format("item_{0}", s));

        public async Task ProcessRestore(RestoreDto dto)
        {
            foreach (var item in _buttons)
                item.IsTouchable = false;

            // Restored selections are cup indexes; these cups stay untouchable at the end.
            var items = dto.Selections.Select(ItemPath).ToList();
            _selectedIndexes.AddRange(dto.Selections);

            await Scene.WaitAsync(5000f);

            for (int i = 0; i < dto.Selections.Length; i++)
            {
                var item = dto.Selections[i];
                var itemCup = Scene.ById(string.Format("item_{0}", item));
                itemCup.ToState("win_picks_0");
                // Icons is indexed by position in Selections and negated for display, the same as
                // live multiplier picks.
                itemCup.ById<TextSceneObject>("multiplier_text").Text = (-dto.Icons[i]).ToString(CultureInfo.InvariantCulture);
            }

            foreach (var item in _buttons.Except(items))
                item.IsTouchable = true;
        }
    }
}
