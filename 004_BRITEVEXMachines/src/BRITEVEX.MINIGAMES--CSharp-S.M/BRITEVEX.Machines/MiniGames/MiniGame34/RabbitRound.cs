/*
 * Runs a pick round on a loaded scene. OnInitialize binds eight pickable items and the text
 * fields, Init fills them from a CommonDto, and WaitForResult loops: it takes a selection, sends
 * it through the processor, and animates the win until the server reports the round finished. At
 * the end it reveals every item's icon and dims them all.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using System.Linq;

namespace MiniGames.Rounds
{
    internal class RabbitRound : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/round1/scene.object"; }
        }

        protected override void OnInitialize()
        {
            // PatternNodeSelector fills the name pattern for eight buttons, and each button is
            // wrapped so Selection can track it.
            _items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 8).Select(b => new SelectionItem(b)).ToArray();
            _totalWin = Scene.ById<TextSceneObject>("totalwin_txt");
            _roundId = Scene.ById<TextSceneObject>("round");
            _picksLeft = Scene.ById<TextSceneObject>("cashleft_txt");
            _transition = Scene.ById<SceneObject>("transition");
        }

        /// <summary>
        /// Call this before WaitForResult: _picks seeds the countdown that WaitForResult
        /// decrements.
        /// </summary>
        public void Init( BRITEVEX.Machines.MiniGames.MiniGame34.CommonDto dto)
        {

            _totalWin.ChangeText(dto.TotalWin);
            _roundId.ChangeText(dto.Counter);
            _picksLeft.ChangeText(dto.Picks);
            _picks = dto.Picks;
            _transition.ToState("anim");
        }
        

        public async Task<BRITEVEX.Machines.MiniGames.MiniGame34.CommonDto> WaitForResult(BRITEVEX.Machines.MiniGames.Infra.Processor processor)
        {
            var selection = new Selection(_items.Select(b => b.Item));
            var parser = new BRITEVEX.Machines.MiniGames.MiniGame34.RabbitRoundConverter();
            bool go;
            BRITEVEX.Machines.MiniGames.MiniGame34.CommonDto dto;
            do
            {
                var result = await selection.SelectionResult();
                // The counter drops before the server replies, so the display updates as soon as
                // the user picks.
                _picksLeft.ChangeText(--_picks);
                // The processor turns the selection into a CommonDto through RabbitRoundConverter.
                dto = await processor.Process(result, parser);

                // Unsubscribing on the finishing pick stops further selections from being
                // accepted.
                if (dto.Finished) selection.Unsubscribe();
                // Each win animation is started but not awaited, so the next pick can begin while
                // it plays. Only the latest task is kept and awaited after the loop.
                _lastAwaitableTask = ShowWin(result.SelectedObject, dto);
                go = !dto.Finished;
            } while (go);

            await _lastAwaitableTask;
            // dto.Icons must have at least as many entries as there are items, here eight.
            for (int i = 0; i < _items.Length; i++)
            {
                _items[i].Item.ChangeText(dto.Icons[i]);
            }
            // All items dim at the same time, and the method returns once every state change has
            // completed.
            await Task.WhenAll(_items.Select(p => p.ChangeStateAsync("dim")));
            return dto;
        }

        /// <summary>
        /// Runs in order: shows the level amount, plays win, updates the total, then plays new and
        /// sets up. The item stays touchable only while the round is unfinished.
        /// </summary>
        private async Task ShowWin(SceneObject item, BRITEVEX.Machines.MiniGames.MiniGame34.CommonDto dto)
        {
            item.ChangeText(dto.LevelAmount);
            await item.ToStateAsync("win");
            _totalWin.ChangeText(dto.TotalWin);
            await item.ToStateAsync("new");
            item.ToState("up");
            item.IsTouchable = !dto.Finished;
        }

        private TextSceneObject _totalWin;
        private TextSceneObject _roundId;
        private TextSceneObject _picksLeft;
        private SelectionItem[] _items;
        private SceneObject _transition;
        private Task _lastAwaitableTask;
        private int _picks;
    }
}
