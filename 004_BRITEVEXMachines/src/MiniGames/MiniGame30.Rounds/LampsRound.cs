/*
 * Runs a bonus round with three lamp buttons. Init gathers the lamps that match the item_{0}
 * pattern. Pick waits for the player's choice, sends it through the processor and keeps the
 * LampsDto it returns in Result. PickAnimation then uses Result to reveal the chosen lamp and the
 * others, so Pick must finish first.
 */
using System.Collections.Generic;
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

namespace BRITEVEX.Machines.MiniGames.MiniGame30.Rounds
{
    internal class LampsRound : SceneBase
    {
        /// <summary>
        /// Pause after all lamps are revealed, before PickAnimation returns.
        /// </summary>
        private const float Delay = 1500;
        private const string PicksId = "picks";

        private SelectionItem[] _lamps;
        private SceneObject _lampSound;
        /// <summary>
        /// Result stays null until Pick completes, and PickAnimation would throw if it ran earlier.
        /// </summary>
        public LampsDto Result;

        protected override string ScenePath
        {
            get { return "bonus/round1/scene.object"; }
        }

        protected override void Init()
        {
            _lamps = PatternNodeSelector.Select<Button>(Scene, "item_{0}", 3)
                .Select(b => new SelectionItem(b)).ToArray();

            _lampSound = Scene.ById(new FastString("item_sound"));
        }

        public void EnableSound()
        {
            Scene.ById(new FastString("bg_sound")).ToState("play");
        }

        public void DisableLamps()
        {
            foreach (var lamp in _lamps)
                lamp.Item.IsTouchable = false;
        }

        public async Task<int> Pick(Processor processor)
        {
            var selection = new Selection(_lamps.Select(l => l.Item));
            var res = await selection.SelectionResult();

            var selectionResult = res;
            // The selection is released once it has a result, before the processor call.
            selection.Unsubscribe();
            Result = await processor.Process<LampsDto>(selectionResult, new LampsConverter());
            return Result.Picks;
        }

        public async Task PickAnimation()
        {
            var selected = _lamps[Result.PickedLamp];
            selected.SetAmount(Result.Picks, PicksId);
            // The chosen lamp's win state and the lamp sound run together.
            await Task.WhenAll(selected.ChangeStateAsync("win"), _lampSound.ToStateAsync("play"));

            var others = new List<Task>(_lamps.Length - 1);

            // Each lamp that was not chosen shows the Icons entry at its own index. For example,
            // if lamp 1 of 3 is chosen, Icons[0] and Icons[2] are revealed.
            for (var i = 0; i < _lamps.Length; i++)
            {
                if (i != Result.PickedLamp)
                {
                    var item = _lamps[i];
                    item.SetAmount(Result.Icons[i], PicksId);
                    others.Add(item.ChangeStateAsync("dim"));
                }
            }

            // The dim animations run in parallel, and the Delay pause starts only after all of
            // them finish.
            await Task.WhenAll(others);
            await Scene.WaitAsync(Delay);
        }
    }
}
