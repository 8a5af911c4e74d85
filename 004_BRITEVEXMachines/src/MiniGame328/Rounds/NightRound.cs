/*
 * Runs a two-item pick round: it starts the intro animations, waits for a pick, has the processor
 * turn it into a BigCityDto, reveals the item values, animates any win, then returns the result
 * after a pause.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    internal class NightRound : BaseRound
    {
        private SceneObject _roundAnimation;

        protected override string ScenePath { get { return "bonus/round4/scene.object"; } }
        protected override int ItemsCount => 2;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Found once here, so WaitForResult depends on OnInitialize having run first.
            _roundAnimation = Scene.BFSearch<SceneObject>(new FastString("taxi"));
        }

        public override async Task<BigCityDto> WaitForResult(Processor processor)
        {
            _bgSong.ToState(new FastString("start"));
            _roundAnimation.ToState(new FastString("show"));
            SelectionResult result = await _selection.SelectionResult();
            BigCityDto dto = await processor.Process<BigCityDto>(result, new BigCityConverter());
            _selection.Unsubscribe();
            _items.ChangeText(dto.Values);
            _panel.EnableShowMessage(false);
            _panel.PicksUpdate(0);
            AbstractButton selected = _items[result.SelectedIndex];
            // A picked value above 1 counts as a win, so the level amount is animated to the panel
            // before the total is updated.
            if (dto.Values[result.SelectedIndex] > 1)
            {
                Vector2D winHolder = selected.ById(new FastString("win_holder")).Model.WorldPosition;
                selected.ToState(new FastString("win"));
                await _panel.Animation(winHolder, selected, dto.LevelAmount, true);
                _panel.TotalWinUpdate(dto.TotalWin);
            }
            else
                await selected.ToStateAsync(new FastString("win"));
            // The 3000 ms wait keeps the reveal on screen before the caller gets the dto.
            await _items.ToStateAsync(new FastString("lose"), new FastString("up"));
            await Scene.WaitAsync(3000);
            return dto;
        }
    }
}
