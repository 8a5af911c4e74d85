/*
 * Runs a round where the player picks one of the pattern-matched item buttons. OnInitialize looks
 * up the scene objects, and Init fills in the win and round text and starts the music and
 * transition. WaitForResult waits for one pick, sends it to the processor, then plays that pick's
 * outcome and shows every item's result dimmed. Restore replays an earlier winning pick without
 * calling the processor. OnInitialize must run first, because every other method uses the fields
 * it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame34.Rounds
{
    internal class PotionRound : SceneBase
    {
        private SelectionItem[] _items;
        private TextSceneObject _totalWin;
        private TextSceneObject _roundId;
        private SceneObject _door;
        private SceneObject _tooltip;
        private SceneObject _sound;
        private SceneObject _transition;
        protected override string ScenePath => "bonus/round2/scene.object";

        protected override void OnInitialize()
        {
            // The order of _items is the index that ShowDimmedResults matches to icons[i] and that
            // Restore uses for dto.PreviousSelection.
            _items = PatternNodeSelector.Select<Evtero.SceneV2.Widgets.AbstractButton>(Scene, "item{0}", 4).Select(b => new SelectionItem(b)).ToArray();
            _totalWin = Scene.ById<TextSceneObject>("totalwin_txt");
            _roundId = Scene.ById<TextSceneObject>("round");
            _door = Scene.ById<SceneObject>("door");
            _tooltip = Scene.ById<SceneObject>("win_popup");
            _sound = Scene.ById<SceneObject>("bg_music");
            _transition = Scene.ById<SceneObject>("transition");
        }

        public void Init(CommonDto dto)
        {
            _totalWin.ChangeText(dto.TotalWin);
            _roundId.ChangeText(dto.Counter);
            _sound.ToState("play");
            _transition.ToState("anim");
        }

        public async Task<CommonDto> WaitForResult(Processor processor)
        {
            var selection = new Selection(_items.Select(b => b.Item));
            var converter = new PotionRoundConverter();
            var result = await selection.SelectionResult();
            selection.Unsubscribe();
            var dto = await processor.Process<CommonDto>(result, converter);
            // Finished marks a losing pick that ends the round, so the chosen item plays "lose";
            // otherwise it plays "win".
            await result.SelectedObject.ToStateAsync(dto.Finished ? "lose" : "win");
            await ShowDimmedResults(dto.Icons);
            // A win plays the door and popup, while a loss only pauses 3000 ms before the music
            // stops.
            if (!dto.Finished)
                await ShowWinAnimation();
            else
                await Scene.WaitAsync(3000);
            _sound.ToState("stop");
            return dto;
        }

        public async Task Restore(RestoreDto dto)
        {
            // Restore always takes the win path, so it expects the saved pick to have been a win.
            await _items[dto.PreviousSelection].Item.ToStateAsync("win");
            await ShowDimmedResults(dto.PreviousIcons);
            await ShowWinAnimation();
        }

        private Task ShowDimmedResults(IList<int> icons)
        {
            // All items animate together. icons needs at least as many entries as _items, or
            // indexing throws; for example, [0, 5, 0, 0] gives lose_dim, win_dim, lose_dim,
            // lose_dim.
            return Task.WhenAll(_items.Select((p, i) => p.Item.ToStateAsync(ToState(icons[i]), "up")));
        }

        private async Task ShowWinAnimation()
        {
            // The door animation is not awaited, so the popup follows after a fixed 1000 ms.
            _door.ToState("win");
            await Scene.WaitAsync(1000);
            await _tooltip.ToStateAsync("vis");
        }

        public string ToState(int value)
        {
            // Zero or below counts as a loss, so 0 gives "lose_dim" and 20 gives "win_dim".
            if (value <= 0)
                return "lose_dim";
            return "win_dim";
        }
    }
}
