/*
 * Is one round of this mini game: a scene loaded from its ScenePath with 15 item buttons and a
 * frame that plays show, hide and default states. Each pick shows its result by setting the item's
 * text and switching it to a win, lose or win_key state. DimButtons reveals every item at the end.
 * Restore puts earlier picks back on screen. OnInitialize must fill Items before any of these run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    class PotionRound : FrameRound
    {
        private SceneObject _frame;

        protected override string ScenePath => "bonus/round3/scene.object";

        public override Selection GetSelection()
        {
            return new Selection(Items);
        }

        public override SceneObject GetWinHolder(SceneObject item)
        {
            return item.FindById<SceneObject>("win_mc");
        }

        public override void Restore(IEnumerable<int> icons, IEnumerable<int> values)
        {
            // Pairs icons with values by position, and each icon is an index into Items. Zip stops
            // at the shorter sequence, so extra entries in either one are dropped.
            var selectedItems = from pars in icons.Zip(values, (index, value) => new {Index = index, Value = value})
                let item = Items[pars.Index]
                select new {Item = item,pars.Value};

            foreach (var pair in selectedItems)
            {
                TextHelpers.ChangeText(pair.Item,pair.Value);
                StateHelpers.ToState(pair.Item, "win");
            }
        }

        protected override void OnInitialize()
        {
            // Restore and DimButtons index into this 15-element array.
            Items = PatternNodeSelector.Select<AbstractButton>(Scene, "item{0}", 15).ToArray();
            _frame = Scene.FindById<SceneObject>("frame");
            Sound = Scene.FindById<SceneObject>("item_sound");
        }

        public override async Task ShowLoseResult(SceneObject item, int value)
        {
            TextHelpers.ChangeText(item, value);
            PlayPickSound();
            await StateHelpers.ToStateAsync(item, "lose");
        }

        public override async Task ShowWinResult(SceneObject item, int value)
        {
            TextHelpers.ChangeText(item, value);
            PlayPickSound();
            await StateHelpers.ToStateAsync(item, "win");
        }

        /// <summary>
        /// Ignores value, so a key pick changes only the state and sets no text.
        /// </summary>
        public override async Task ShowKeyResult(SceneObject item, int value)
        {
            PlayPickSound();
            await StateHelpers.ToStateAsync(item, "win_key");
        }

        public override async Task DimButtons(int[] values)
        {
            // The sign of each value picks the state and its magnitude becomes the text. For
            // example, -40 gives dim_lose and shows 40, and 0 gives dim_key.
            var states = values.Select(x => FastString.Make(x > 0 ? "dim_win" : x == 0 ? "dim_key" : "dim_lose"));
            TextHelpers.ChangeText(Items, values.Select(Math.Abs));
            await StateHelpers.ToStateAsync(Items,states, "up");
        }

        /// <summary>
        /// Ignores fromIndex; only the frame's show state plays.
        /// </summary>
        public override async Task ToShow(int fromIndex)
        {
            await StateHelpers.ToStateAsync(_frame, "show");
        }

        public override async Task ToHide()
        {
            await StateHelpers.ToStateAsync(_frame, "hide");
        }

        public override void ToDefault()
        {
            StateHelpers.ToState(_frame, "default");
        }

        /// <summary>
        /// FramePresenter uses this to choose the witch and instruction for this round.
        /// </summary>
        public override int Index
        {
            get { return 2; }
        }
    }
}
