/*
 * Runs a pick round over nine ring buttons and three doors, each door with its own shield, text
 * and suit activator. Init fills the texts and starts the transition. WaitForResult sends each
 * pick through the processor and uses the returned Current index to light a suit activator, play
 * the picked ring's win state and move a shield to "win{Count}". It repeats until the result
 * reports Finished, then plays that door's win state. Restore and RestoreAndFinish rebuild the
 * same visuals from PreviousIcons. Every method indexes the arrays that OnInitialize fills, so it
 * must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame34;
using MiniGame34 = BRITEVEX.Machines.MiniGames.MiniGame34;

namespace MiniGames.Rounds
{
    internal class DoorsRound : SceneBase
    {
        private const string DoorsTextPattern = "door{0}_txt";
        /// <summary>
        /// DoorsCount sizes the doors, shields, door texts and suit activators, so any index taken
        /// from a dto must fall in 0..2.
        /// </summary>
        private const int DoorsCount = 3;
        private const string SuitPattern = "suit_{0}";

        private SelectionItem[] _items;
        private SceneObject[] _doors;
        private SceneObject[] _shields;
        private TextSceneObject _totalWin;
        private TextSceneObject _roundId;
        private TextSceneObject[] _doorTexts;
        private SceneObject[] _suitActivators;
        private SceneObject _transition;
        private SceneObject _rings;

        protected override string ScenePath
        {
            get { return "bonus/round0/scene.object"; }
        }

        protected override void OnInitialize()
        {
            // The order of the nine rings sets each item's position, and Restore matches that
            // position against the index into PreviousIcons.
            _items = PatternNodeSelector.Select<AbstractButton>(Scene, "ring{0}", 9)
                .Select(b => new SelectionItem(b)).ToArray();
            _doors = PatternNodeSelector.Select<SceneObject>(Scene, "door_{0}", DoorsCount).ToArray();
            _shields = PatternNodeSelector.Select<SceneObject>(Scene, "wood_{0}", DoorsCount).ToArray();
            _totalWin = Scene.ById<TextSceneObject>("totalwin_txt");
            _roundId = Scene.ById<TextSceneObject>("round");
            _doorTexts = PatternNodeSelector.Select<TextSceneObject>(Scene, DoorsTextPattern, DoorsCount).ToArray();

            // Node names are 1-based but the array is 0-based: slot i-1 holds child "suit_{i}" of
            // render target "suit{i}".
            _suitActivators = new SceneObject[DoorsCount];
            for (int i = 1; i <= DoorsCount; i++)
            {
                _suitActivators[i - 1] = Scene.ById<RenderTargetSceneObject>(string.Format("suit{0}", i))
                    .ById<SceneObject>(string.Format(SuitPattern, i));
            }
            _transition = Scene.ById<SceneObject>("transition");
            _rings = Scene.ById<SceneObject>("rings");
        }

        public void Init(MiniGame34.CommonDto dto)
        {
            _totalWin.ChangeText(dto.TotalWin);
            _roundId.ChangeText(dto.Counter);
            // The loop runs over dto.Values, so more than three values would overrun _doorTexts
            // and throw.
            for (int i = 0; i < dto.Values.Length; i++)
            {
                _doorTexts[i].ChangeText(dto.Values[i]);
            }
            _transition.ToState("anim");
        }

        public async Task<MiniGame34.DoorsRoundDto> WaitForResult(Processor processor)
        {
            var selection = new Selection(_items.Select(b => b.Item));
            var converter = new MiniGame34.DoorsRoundConverter();
            // Picks are handled strictly in turn: the next selection is awaited only after the
            // processor reply and the ring animation finish.
            while (true)
            {
                SelectionResult r = await selection.SelectionResult();
                MiniGame34.DoorsRoundDto dto = await processor.Process<MiniGame34.DoorsRoundDto>(r, converter);
                // For example, if Current is 1 and Count is 2, activator 1 shows, the ring's smoke
                // goes to "suit1" and shield 1 goes to "win2".
                _suitActivators[dto.Current].ToState("show");
                r.SelectedObject.ById<SceneObject>("smoke_suit").ToState(string.Format("suit{0}", dto.Current));
                // The shield changes only after the ring's win animation completes.
                await r.SelectedObject.ToStateAsync("win");
                _shields[dto.Current].ToState(string.Format("win{0}", dto.Count));
                if (dto.Finished)
                {
                    await ShowFinishAnimation(dto.Current);
                    return dto;
                }
            }
        }

        public async Task Restore(MiniGame34.RestoreDto dto)
        {
            _rings.ToState("restore");
            int[] previousIcons = dto.PreviousIcons;
            // PreviousIcons holds one entry per ring, where -1 means not picked; Distinct handles
            // each suit once, so {0,-1,2,0} gives shield 0 "win2" and shield 2 "win1".
            var suits = previousIcons.Where(p => p > -1).Distinct().ToArray();
            for (int i = 0; i < suits.Length; i++)
            {
                _suitActivators[suits[i]].ToState("show");
                _shields[suits[i]].ToState(string.Format("win{0}", previousIcons.Count(p => p == suits[i])));
            }
            // All ring animations start together and are awaited as one.
            var tasks = new List<Task>();
            for (int i = 0; i < previousIcons.Length; i++)
            {
                if (previousIcons[i] > -1)
                {
                    _items[i].Item.ById<SceneObject>("smoke_suit").ToState(string.Format("suit{0}", previousIcons[i]));
                    tasks.Add(_items[i].Item.ToStateAsync("win"));
                }
            }
            await Task.WhenAll(tasks);
        }

        public async Task RestoreAndFinish(MiniGame34.RestoreDto dto)
        {
            await Restore(dto);
            // The most frequent non-negative icon is chosen; OrderByDescending is stable, so a tie
            // goes to the icon seen first. {1,0,1} gives 1, while no picks at all makes First
            // throw.
            int index = dto
                .PreviousIcons
                .GroupBy(p => p)
                .Where(p => p.Key >= 0)
                .Select(p => new {Id = p.Key, Count = p.Count()})
                .OrderByDescending(p => p.Count)
                .First().Id;
            await ShowFinishAnimation(index);
        }

        private async Task ShowFinishAnimation(int index)
        {
            _doors[index].ToState("win");
            // The fixed wait lets the door animation play before callers continue.
            await Scene.WaitAsync(3000f);
        }
    }
}
