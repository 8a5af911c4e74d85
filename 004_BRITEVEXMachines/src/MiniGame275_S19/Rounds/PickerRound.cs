/*
 * Runs a multi-pick round over fifteen item buttons. The constructor takes the pick count and
 * totals, and OnInitialize finds the widgets, shows those values and replays earlier picks when
 * resuming. WaitForResult then loops once per pick and sends each one through the processor, whose
 * reply fills the picked item and the total win. After the last pick, every item shows the final
 * icons.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame275.Rounds;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame275.Rounds
{
    class PickerRound : SceneBase
    {
        protected override string ScenePath => "bonus/round1/scene.object";

        private TextSceneObject _picksTxt;
        private TextSceneObject _totalWinTxt;
        private AbstractButton[] _items;
        private SceneObject[] _itemsText;
        private SceneObject _btnSound;
        private int _picks;
        /// <summary>
        /// Kept so OnInitialize can show its total and, when it is a RestoreDto, replay earlier
        /// picks.
        /// </summary>
        private readonly HorseSelectorDto _initDto;


        public PickerRound(HorseSelectorDto horseSelectorDto)
        {
            _picks = horseSelectorDto.Picks;
            _initDto = horseSelectorDto;
        }


        protected override void OnInitialize()
        {
            base.OnInitialize();
            _items = Scene.Select<AbstractButton>("item{0}", 15).ToArray();
            _itemsText = _items.Select(x => x.ById(new FastString("win_txt"))).ToArray();
            _picksTxt = Scene.BFSearch<TextSceneObject>("picks");
            _totalWinTxt = Scene.BFSearch<TextSceneObject>("totalwin");
            _btnSound = Scene.BFSearch<SceneObject>("button_sound");

            _picksTxt.ChangeText(_picks);
            _totalWinTxt.ChangeText(_initDto.TotalWin);
            Restore();
        }

        private void Restore()
        {

            if (_initDto is RestoreDto restoreDto && restoreDto.UserSelections != null)
            {
                // Icons and UserSelections are paired by position, and each selection is an index
                // into _items, so UserSelections needs at least as many entries as Icons. Restored
                // items stop taking touches, so they cannot be picked again.
                for (int i = 0; i < restoreDto.Icons.Length; i++)
                {
                    var index = restoreDto.UserSelections[i];
                    _itemsText[index].ChangeText(restoreDto.Icons[i]);
                    _items[index].IsTouchable = false;
                    _items[index].ToState(new FastString("restore"));
                }
              

            }
        }

        public async Task WaitForResult(Processor processor)
        {
            var selection = new Selection(_items);
            HorseSelectorDto horseSelectorDto = null;

            // Post-decrement runs the body once per pick; with 3 picks the counter shown below
            // reads 2, then 1, then 0.
            while (_picks-- > 0)
            {

                var selectionResult = await selection.SelectionResult();
                horseSelectorDto = await processor.Process(selectionResult, new HorseSelectorConverter());

                // Switching to default first makes the win state start over on every pick, even
                // when the previous pick left it there.
                _btnSound.ToState(new FastString("default"));
                _btnSound.ToState(new FastString("win"));



                _itemsText[selectionResult.SelectedIndex].ChangeText(horseSelectorDto.LevelAmount);
                _picksTxt.ChangeText(_picks);
                // Awaited so the next selection is not taken until this item's win animation ends.
                await _items[selectionResult.SelectedIndex].ToStateAsync(new FastString("win"));

                _totalWinTxt.ChangeText(horseSelectorDto.TotalWin);



            }
            // Uses the reply from the last pick.
            _items.ChangeText(horseSelectorDto.Icons);
            await _items.ToStateAsync(new FastString("dim"), new FastString("up"));
            Scene.ById(new FastString("bg_sound")).ToState(new FastString("default"));





        }
    }
}
