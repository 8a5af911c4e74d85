/*
 * Plays a three-choice bonus round scene, from setup through revealing the player's pick.
 * OnInitialize gathers the item buttons and their text nodes, and OnStart shows the starting total
 * without animation. Finish then reveals the chosen multiplier and plays the win effects. When the
 * multiplier exceeds 1, a particle flies to the total and the new total is shown. After the
 * characters' win animation, the unchosen values are shown dimmed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    internal class PeterWinRound : SubRoundBase
    {
        #region Constants and Fields

        private const int FlyDuration = 500;
        private const int FinishDelay = 2000;

        /// <summary>
        /// Text nodes matched to Items by index, so one index from the win data addresses both
        /// arrays.
        /// </summary>
        private SceneObject[] _itemsTexts;

        #endregion

        #region Properties

        protected override string ScenePath
        {
            get { return "bonus/wendy/round1/scene.object"; }
        }

        #endregion

        #region Overrides

        protected override void OnInitialize()
        {
            // Items and _itemsTexts come from the same pattern and count, which keeps their
            // indices aligned.
            Items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 3).Select(b => new SelectionItem(b)).ToArray();
            _itemsTexts = PatternNodeSelector.Select<SceneObject>(Scene, "text_{0}", 3).ToArray();
        }

        /// <summary>
        /// dto.SelectedIndex and every index of dto.Icons must fall within the arrays built in
        /// OnInitialize.
        /// </summary>
        protected override async Task Finish(WinDto dto)
        {
            TextHelpers.ChangeText(_itemsTexts[dto.SelectedIndex], String.Format("X{0}", dto.LevelAmount));
            Scene.ById("item_click_sound").ToState("click");
            Items[dto.SelectedIndex].ChangeState("win");

            #region Animation

            Scene.ById("item_win_sound").ToState(String.Format("win_{0}", 0));
            // The fireworks and characters start only after the chosen text finishes its win
            // animation.
            await _itemsTexts[dto.SelectedIndex].ToStateAsync(String.Format("win_{0}", GetStateIndex(dto.LevelAmount)));
            Scene.ById("fireworks").ToState("win");
            Scene.ById("chatacters").ToState("win");

            if (dto.LevelAmount > 1)
            {
                var fly = Scene.ById<SceneObject>("fly_partical");
                // A 10-unit move, against FlyDuration's 500, puts the particle on the chosen item
                // before it plays and flies.
                await fly.MoveAsync(Items[dto.SelectedIndex].Item, 10);
                fly.ToState("play");
                await fly.MoveAsync(Scene.ById("total_win"), FlyDuration);
                // The total changes only when the particle arrives, and here only for multipliers
                // above 1.
                SetTotalWin(dto.TotalWin);
                fly.ToState("default");
            }

            #endregion

            // Holds for the full length of the characters' win state before revealing the other
            // items.
            await Scene.WaitAsync(Scene.ById("chatacters").FindStateDuration("win"));

            #region Hide Bonus Items

            for (int i = 0; i < dto.Icons.Length; i++)
            {
                if (dto.SelectedIndex == i)
                    continue;

                TextHelpers.ChangeText(_itemsTexts[i], String.Format("X{0}", dto.Icons[i]));
                Items[i].ChangeState("dimmed");
                _itemsTexts[i].ToState(String.Format("dimmed_{0}", GetStateIndex(dto.Icons[i])));
            }

            #endregion

            await Scene.WaitAsync(FinishDelay);
        }

        #endregion

        /// <summary>
        /// Maps a value to a state suffix: 0 gives 1 (so "win_1"), and any other value, such as 5,
        /// gives 0.
        /// </summary>
        protected int GetStateIndex(long value)
        {
            return value == 0
                ? 1
                : 0;
        }

        #region Overrides

        public override void OnStart(long totalWin)
        {
            // The opening total is shown without playing total_win_seq.
            SetTotalWin(totalWin, false);
            Scene.ById("popup").ToState(String.Format("play_{0}", 0));
            Scene.ById("fireworks").ToState("start");
        }

        private void SetTotalWin(long totalWin, bool withAnim = true)
        {
            Scene.ById("total_win_text").ChangeText(totalWin);

            if (withAnim)
                Scene.ById("total_win_seq").ToState("play");
        }

        public override void TurnOnBackgroundMusic()
        {
            Scene.ById("bg_sound").ToState("on");
        }

        public override void TurnOffBackgroundMusic()
        {
            Scene.ById("bg_sound").ToState("off");
        }

        protected override void ShowPopups()
        {
            ShowPopups("popup", "play_{0}", "popup_sound", "play_{0}");
        }

        protected override void HidePopups()
        {
            HidePopups("popup", "play_{0}", "hide_{0}", "popup_sound", "off");
        }

        #endregion
    }
}
