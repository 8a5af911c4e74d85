/*
 * Runs one pick-an-item bonus round: the player's button pick goes, with a FinalConvertor, to the
 * processor, and the result is shown on the chosen item. WaitForResult must come first, since it
 * stores the selected object that ShowResult and GetWinnedWitch use. ToShow steps the frame
 * through its show states up to this round's Index.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds {
    internal class WitchyRound : SlidableRound {

        private AbstractButton[] _witches;
        private SceneObject _frame;
        private SceneObject _sound;
        private SceneObject _selectedWitch;

        protected override string ScenePath {
            get { return "bonus/round4/scene.object"; }
        }

        protected override void OnInitialize() {
            _witches = Scene.Select<AbstractButton>("item{0}", 3).ToArray();
            _frame = Scene.FindById<SceneObject>("frame");
            _sound = Scene.FindById<SceneObject>("item_sound");
        }

        public async Task<ResultDto> WaitForResult(Processor processor) {
            Selection selection = new Selection(_witches);
            FinalConvertor convertor = new FinalConvertor();
            var selectionResult = await selection.SelectionResult();
            var result = await processor.Process(selectionResult, convertor);
            // Stored only after processing completes, so calling ShowResult or GetWinnedWitch
            // before this meets a null field.
            _selectedWitch = selectionResult.SelectedObject;

            return result;
        }

        public async Task ShowResult(ResultDto result) {
            _selectedWitch.ChangeText(result.ItemValue);
            _selectedWitch.ToState("win");
            _sound.ToState("win");

            await Scene.WaitAsync(3000);
        }

        public async Task DimmWitches(ResultDto result) {
            // Every item, picked or not, gets its value from the result, then all move to the lose
            // and up states.
            _witches.ChangeText(result.ItemValues);
            _witches.ToState("lose", "up");

            await Scene.WaitAsync(1500);
        }

        public SceneObject GetWinnedWitch() {
            return _selectedWitch.FindById<SceneObject>("win_mc");
        }

        public override async Task ToShow(int fromIndex) {
            // With fromIndex 1 this plays show1 then show2, each awaited in turn; fromIndex 3 or
            // more plays none.
            for (int j = fromIndex; j < Index; j++)
                await _frame.ToStateAsync("show" + j);
        }

        public override Task ToHide() {
            // There is nothing to animate on hide, so an already completed task is returned.
            return TaskUtils.CompletedTask;
        }

        public override void ToDefault() {
            _frame.ToState("default");
        }

        public override int Index {
            get { return 3; }
        }
    }
}
