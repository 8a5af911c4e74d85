/*
 * Implements a pick round on top of FrameRound: buttons, frame and sound are bound from the scene
 * at initialization, then single picks, restored picks and the final reveal of every button are
 * animated. Showing, hiding and resetting the round only drive the frame object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Helpers;
using Evtero.Scene;
using NewMinigameEngine.Selections;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    class BroomRound : FrameRound
    {
        private SceneObject _frame;

        protected override string ScenePath
        {
            get { return "bonus/round2/scene.object"; }
        }

        public override Selection GetSelection()
        {
            return new Selection(Items);
        }

        public override SceneObject GetWinHolder(SceneObject item)
        {
            return item.FindById<SceneObject>("win_mc");
        }

        public override void Restore(System.Collections.Generic.IEnumerable<int> icons, System.Collections.Generic.IEnumerable<int> values)
        {
            // Zip pairs each icon index with a value and stops at the shorter sequence; icons {2,
            // 7} with values {10, 40} put 10 on Items[2] and 40 on Items[7], both in the win
            // state.
            foreach (var entry in icons.Zip(values, (index, value) => new {Index = index, Value = value}))
            {
                var item = Items[entry.Index];
                item.ChangeText(entry.Value);
                item.ToState("win");
            }
        }

        protected override void OnInitialize()
        {
            // Items must be filled here because GetSelection, Restore, BlockRestored and
            // DimButtons all index into it.
            Items = Scene.Select<AbstractButton>("item{0}", 15).ToArray();
            _frame = Scene.FindById<SceneObject>("frame");
            Sound = Scene.FindById<SceneObject>("item_sound");
        }

        public override async Task ShowLoseResult(SceneObject item, int value)
        {
            item.ChangeText(value);
            PlayPickSound();
            await item.ToStateAsync("lose");
        }

        public override async Task ShowWinResult(SceneObject item, int value)
        {
            item.ChangeText(value);
            PlayPickSound();
            await item.ToStateAsync("win");
        }

        public override async Task ShowKeyResult(SceneObject item, int value)
        {
            // Unlike the win and lose cases, the value is not written to the button.
            PlayPickSound();
            await item.ToStateAsync("win_key");
        }

        public override async Task DimButtons(int[] values)
        {
            // The sign chooses the state and Math.Abs the text: values {5, 0, -3} give dim_win,
            // dim_key and dim_lose with texts 5, 0 and 3.
            IEnumerable<FastString> states = 
                from x in values
                select FastString.Make(x > 0 ? "dim_win" : x == 0 ? "dim_key" : "dim_lose");

            Items.ChangeText(from x in values select Math.Abs(x));
            await Items.ToStateAsync(states, "up");
        }

        public override async Task ToShow(int fromIndex)
        {
            // fromIndex is not used; only the frame animates.
            await _frame.ToStateAsync("show");
        }

        public override async Task ToHide()
        {
            await _frame.ToStateAsync("hide");
        }

        public override void ToDefault()
        {
            _frame.ToState("default");
        }

        public override int Index { get { return 1; } }
    }
}
