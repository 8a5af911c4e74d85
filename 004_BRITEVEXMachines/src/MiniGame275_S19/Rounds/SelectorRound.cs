/*
 * Runs a single-choice round over five item buttons. WaitForResult plays the background sound,
 * waits for one tap and returns the processor's reply. ShowResults then uses that reply to reveal
 * every item's icon, mark the chosen one and play the root transition. SunRotation drives a
 * separate animation on the same root object.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame275.Rounds;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame275.Rounds
{
    class SelectorRound : SceneBase
    {
        private SceneObject _rootScene;
        private SceneObject _bgSound;

        private AbstractButton[] _items;
        private SceneObject[] _itemsText;
        protected override string ScenePath => "bonus/round0/scene.object";

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _items = Scene.Select<AbstractButton>("item{0}", 5).ToArray();
            _itemsText = _items.Select(x => x.ById(new FastString("win_txt"))).ToArray();
            _rootScene = Scene.ById(new FastString("root"));
            _bgSound = Scene.ById(new FastString("bg_sound"));
        }


        public async Task<HorseSelectorDto> WaitForResult(Processor processor)
        {
            _bgSound.ToState(new FastString("play"));
            var selection = new Selection(_items);
            var selectionResult = await selection.SelectionResult();
            // Dropping the subscription after the first result stops later taps from being
            // reported for this round.
            selection.Unsubscribe();
            return await processor.Process(selectionResult, new HorseSelectorConverter());
        }

        public async Task ShowResults(HorseSelectorDto horseSelectorDto)
        {
            _bgSound.ToState(new FastString("play"));
            _itemsText.ChangeText(horseSelectorDto.Icons);

            // LastSelection must be an index into the five items; its win animation finishes
            // before the other items change.
            await _items[horseSelectorDto.LastSelection].ToStateAsync(new FastString("win"));
            // One dim entry is built per icon, so five icons give five states for the five items.
            IEnumerable<FastString> pr = horseSelectorDto.Icons.Select(x => new FastString("dim"));
            await _items.ToStateAsync(pr, new FastString("up"));

            await _rootScene.ToStateAsync(new FastString("transition"));

        }

        public Task SunRotation()
        {
            _rootScene.ToState(new FastString("sun_static"));
            // sun_static is set first, and the returned task ends when the sun animation does; the
            // caller chooses whether to await it.
            return _rootScene.ToStateAsync(new FastString("sun"));
        }
    }
}
