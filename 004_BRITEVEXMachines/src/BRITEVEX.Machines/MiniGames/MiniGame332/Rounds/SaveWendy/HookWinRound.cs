/*
 * Runs the second Wendy pick round on top of SubRoundBase. OnInitialize gathers the clickable
 * items, and OnStart sets the starting total and plays the first popup. After a pick, Finish
 * reveals the chosen item and plays the win effects. When the level amount exceeds one, it also
 * flies a particle to the total. It then reveals and dims the other items and holds for
 * FinishDelay before returning.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    internal class HookWinRound : SubRoundBase
    {
        private const int FlyDuration = 500;
        private const int FinishDelay = 2000;

        protected override string ScenePath => "bonus/wendy/round2/scene.object";

        protected override void OnInitialize()
        {
            Items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 3)
                .Select(b => new SelectionItem(b)).ToArray();
        }

        protected override async Task Finish(WinDto dto)
        {
            Scene.ById("item_click_sound").ToState("click");
            if (dto.LevelAmount != 1)
            {
                Scene.ById("item_win_sound").ToState(string.Format("win_{0}", 0));
            }

            // GetStateIndex maps the amount to a text state: LevelAmount 1 gives state_2, 0 gives
            // state_1 and 5 gives state_0.
            Items[dto.SelectedIndex].Item.ById("win_text").ToState(string.Format("state_{0}", GetStateIndex(dto.LevelAmount)));

            await Items[dto.SelectedIndex].ChangeStateAsync("pick");
            if (dto.LevelAmount != 1)
            {
                Scene.ById("fireworks").ToState("win");
            }

            if (dto.LevelAmount > 1)
            {
                var partical = Scene.ById<SceneObject>("fly_partical");
                // A 10 ms move snaps the particle onto the picked item before it starts playing,
                // so the visible flight begins at that item.
                await ActionHelpers.MoveAsync(partical, Items[dto.SelectedIndex].Item, 10);
                partical.ToState("play");
                await ActionHelpers.MoveAsync(partical, Scene.ById("total_win"), FlyDuration);
                SetTotalWin(dto.TotalWin);
                partical.ToState("default");
            }

            // Items is indexed by icon position, so dto.Icons must not be longer than Items; the
            // picked slot is skipped and keeps its pick state.
            for (var i = 0; i < dto.Icons.Length; i++)
            {
                if (dto.SelectedIndex != i)
                {
                    Items[i].Item.ById("win_text").ToState(string.Format("state_{0}", GetStateIndex(dto.Icons[i])));
                    Items[i].ChangeState("dimmed");
                }
            }

            await Scene.WaitAsync(FinishDelay);
        }

        /// <summary>
        /// Returns 1 for zero, 2 for one and 0 for any other value, including negatives.
        /// </summary>
        protected int GetStateIndex(long value)
        {
            if (value == 0)
            {
                return 1;
            }
            if (value == 1)
            {
                return 2;
            }
            return 0;
        }

        public override void OnStart(long totalWin)
        {
            // No animation here because this only sets the starting value.
            SetTotalWin(totalWin, false);
            Scene.ById("popup").ToState(string.Format("play_{0}", 0));
        }

        private void SetTotalWin(long totalWin, bool withAnim = true)
        {
            Scene.ById("total_win_text").ChangeText(totalWin);
            if (withAnim)
            {
                Scene.ById("total_win_seq").ToState("play");
            }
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
    }
}
