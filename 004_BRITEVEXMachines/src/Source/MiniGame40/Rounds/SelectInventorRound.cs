/*
 * Runs a pick-one scene. The player picks a button, the choice goes through the processor, and the
 * reply's icons fill in the button texts before the picked button plays "win" and the others
 * "dim". OnRestore replays the same ending from a saved reply, without a live selection. Both
 * paths read the array that OnInitialize builds.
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

namespace BRITEVEX.Machines.MiniGames.MiniGame40.Rounds
{
    class SelectInventorRound: SceneBase
    {
        SelectionItem[] _inventors;
        
        public int RoundIndex { get; private set; }

        public int FailsCount { get; private set; }

        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        protected override void OnInitialize()
        {
            // Wraps the buttons found by the "item{0}" name pattern with a count of 3, in the
            // order that selector returns them.
            _inventors = PatternNodeSelector
                .Select<AbstractButton>(Scene, "item{0}", 3)
                .Select(b => new SelectionItem(b))
                .ToArray();
        }

        public async Task WaitForResult(Processor processor)
        {
            var selection = new Selection(_inventors.Select(d => d.Item));
            var converter = new ChooseRoundConverter();
            var selectionResult = await selection.SelectionResult();
            selection.Unsubscribe();
            var dto = await processor.Process<ChooseRoundDto>(selectionResult, converter);
            // The round index comes from the player's selection, not from the reply.
            RoundIndex = selectionResult.SelectedIndex;
            FailsCount = dto.FailsCount;
            _inventors.Select(i => i.Item).ChangeText(dto.Icons);
            await ProcessPick(selectionResult.SelectedObject, selection.Unselected, dto);
        }

        public async Task OnRestore(ChooseRoundDto dto)
        {
            // dto.Selection must be a valid index into _inventors.
            var picked = _inventors[dto.Selection];
            foreach (var inventor in _inventors.Select(i => i.Item))
                inventor.IsTouchable = false;
            // Except drops the picked wrapper, so every other item is dimmed.
            await ProcessPick(picked.Item, _inventors.Except(new[] { picked }).Select(i => i.Item), dto);
        }

        async Task ProcessPick(SceneObject selected, IEnumerable<SceneObject> unselected, DtoBase dto)
        {
            _inventors.Select(i => i.Item).ChangeText(dto.Icons);
            await selected.ToStateAsync("win");
            await unselected.ToStateAsync("dim");
            // Holds the finished states on screen for 500 ms before the task completes.
            await Scene.WaitAsync(500);
        }
    }
}
