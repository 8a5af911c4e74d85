/*
 * Runs a three-way choice on the intro scene: OnInitialize wraps the item buttons as selection
 * items, and WaitForResult awaits a pick, records it with a shuffled card order and hands both to
 * the processor. OnInitialize must run first, since WaitForResult reads _dragons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame12.Rounds
{
    internal class ChooseDragonRound : SceneBase
    {
        private SelectionItem[] _dragons;

        public int[] CardIndexes { get; private set; }
        public int RoundIndex { get; private set; }

        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        protected override void OnInitialize()
        {
            _dragons =
                PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 3).Select(b => new SelectionItem(b))
                    .ToArray();
        }

        public async Task WaitForResult(Processor processor)
        {
            var selection = new Selection(_dragons.Select(d => d.Item));
            var converter = new ChooseRoomConverter();
            var result = await selection.SelectionResult();
            RoundIndex = result.SelectedIndex;
            CardIndexes = Enumerable.Range(0, 4).ToArray();

            //shuffle card indexes
            var rng = new Random();
            var n = CardIndexes.Length;
            // Fisher–Yates shuffle of 0..3: for n = 3, 2, 1 a random k in 0..n is swapped with
            // slot n, e.g. k = 1 at n = 3 turns 0,1,2,3 into 0,3,2,1.
            while (n > 1)
            {
                n--;
                var k = rng.Next(n + 1);
                var value = CardIndexes[k];
                CardIndexes[k] = CardIndexes[n];
                CardIndexes[n] = value;
            }
            // Replaces any AddInfo already on the result, so rand_frame is the only extra value
            // sent.
            result.AddInfo = new Dictionary<string, object>
            {
                {"rand_frame", CardIndexes}
            };

            await processor.Process(result, converter);
            await Scene.WaitAsync(500);
        }
    }
}
