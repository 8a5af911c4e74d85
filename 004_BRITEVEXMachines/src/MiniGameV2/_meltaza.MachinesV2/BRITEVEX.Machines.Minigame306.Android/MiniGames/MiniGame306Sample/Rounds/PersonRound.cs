/*
 * Runs the person-pick round over four buttons, item_0 to item_3. WaitForResult waits for one
 * pick, sends it through the processor with a PersonsConverter, marks the pick as won and dims the
 * rest. It returns the picked index together with the panel path from the processed result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample.Rounds
{
    public class PersonRound : SceneBase
    {
        public async Task<Result> WaitForResult(Infra.Processor processor)
        {
            var selection = new Selection(PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 4));
            var selectionResult = await selection.SelectionResult();
            selection.Unsubscribe();

            var personDto = await processor.Process(selectionResult, new PersonsConverter());

            await selectionResult.SelectedObject.ToStateAsync("win");
            await selection.Unselected.ToStateAsync("dimmed");

            return new Result
            {
                SelectedPersonIndex = selectionResult.SelectedIndex,
                PanelPath = personDto.PanelPath
            };
        }

        /// <summary>
        /// The returned task finishes when the transition node's out state does.
        /// </summary>
        public Task CloseAsync()
        {
            var soundBg = Scene.ById("transition");
            return soundBg.ToStateAsync("out");
        }

        protected override string ScenePath
        {
            get
            {
                return "bonus/round0/scene.object";
            }
        }

        /// <summary>
        /// SelectedPersonIndex comes from the selection result and PanelPath from the processed
        /// response.
        /// </summary>
        public struct Result
        {
            public int SelectedPersonIndex;
            public string PanelPath;
        }
    }
}
