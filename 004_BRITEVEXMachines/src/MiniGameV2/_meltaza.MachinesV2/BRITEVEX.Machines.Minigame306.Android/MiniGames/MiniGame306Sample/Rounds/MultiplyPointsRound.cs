/*
 * Runs the multiplier round over a scene with three buttons. OnInitialize caches the total-win
 * text and the background sound node, which Init and WaitForResult use later. Init shows the
 * chosen person and starts the sound. WaitForResult takes one pick, sends it through the processor
 * with a MultiplyPointsConverter, reveals every button's multiplier, marks the pick as won,
 * animates the total to the returned value and dims the buttons.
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
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample.Rounds
{
    public class MultiplyPointsRound : SceneBase
    {
        private readonly int _personIndex;
        private readonly double _totalWin;

        private SceneObject _totalWinPlaceholder;
        private SceneObject _soundBg;

        protected override string ScenePath
        {
            get
            {
                return "bonus/round2/scene.object";
            }
        }

        public MultiplyPointsRound(int personIndex, double totalWin)
        {
            _personIndex = personIndex;
            _totalWin = totalWin; 
        }

        protected override void OnInitialize()
        {
            _totalWinPlaceholder = Scene.ById("total_win");
            _totalWinPlaceholder.ChangeText(this._totalWin);

            _soundBg = Scene.ById("sound_bg");
        }

        protected override void Init()
        {
            // Both the characters and heroes nodes get the same state name, e.g. person index 2
            // gives item_2 on each.
            var hero = string.Format("item_{0}", _personIndex);
            var character = string.Format("item_{0}", _personIndex);
            Scene.ById("characters")
                .ToState(hero);
            Scene.ById("heroes")
                .ToState(character);

            _soundBg.ToState("start");
        }

        public void OnRestore(RestoreDto dto)
        {
            // Restoring rewrites only the total-win text, using comma separators.
            Scene.ById("total_win")
                .ChangeText(dto.TotalWin.ToCommaSeparatedString());
        }

        public async Task WaitForResult(Infra.Processor processor)
        {
            var items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 3);

            var selection = new Selection(items);
            var selectionResult = await selection.SelectionResult();
            selection.Unsubscribe();

            var globeDto = await processor.Process(selectionResult, new MultiplyPointsConverter());

            // Texts from globeDto.Icons are applied with the "x" marker across the buttons picked
            // as item_0 to item_2.
            items.ChangeText(globeDto.Icons, "x");
            await selectionResult.SelectedObject.ToStateAsync("win");
            Scene.ById("rainbow").ToState("on");
            await this._totalWinPlaceholder.AnimateDigitValueAsync(globeDto.TotalWin, 500f);
            items.ToState("dimmed");

            // The three-second pause keeps the result on screen before the sound returns to
            // default and the task completes.
            await this.Scene.WaitAsync(3000f);
            _soundBg.ToState("default");
        }
    }
}
