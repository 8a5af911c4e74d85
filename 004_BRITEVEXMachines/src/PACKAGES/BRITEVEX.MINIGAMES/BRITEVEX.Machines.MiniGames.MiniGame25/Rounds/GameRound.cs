/*
 * Runs one pick-an-item round. It loads the scene variant named by the dto's LastSelection, moves
 * a given panel into it and waits for one of five item buttons to be chosen. The Processor turns
 * the choice into a new FortuneFilesDto, whose Icons, LevelAmount, LastSelection and TotalWin
 * drive the reveal. OnInitialize must run before AddPanel and WaitForResult, since both use the
 * objects it finds. AddPanel must also run before WaitForResult, because it sets _totalWinText.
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

namespace BRITEVEX.Machines.MiniGames.MiniGame25.Rounds
{
    internal class GameRound : SceneBase
    {
        private AbstractButton[] _items;
        private SceneObject _placeholder;
        private TextSceneObject _totalWinText;
        private SceneObject _itemSound;

        private readonly FortuneFilesDto _fortuneFilesDto;

        public GameRound(FortuneFilesDto fortuneFilesDto)
        {
            _fortuneFilesDto = fortuneFilesDto;
        }

        /// <summary>
        /// The scene path follows the dto's selection, so a LastSelection of 3 loads
        /// bonus/round3/scene.object.
        /// </summary>
        protected override string ScenePath => $"bonus/round{_fortuneFilesDto.LastSelection}/scene.object";

        protected override void OnInitialize()
        {
            // The order of this array is the index that LastSelection and Icons refer to further
            // down.
            _items = Scene.Select<AbstractButton>("item{0}", 5).ToArray();
            _placeholder = Scene.BFSearch<SceneObject>("panel_holder");
            _itemSound = Scene.BFSearch<SceneObject>("sound");
        }

        public void AddPanel(SceneObject panel)
        {
            // The panel is detached from any earlier parent first, so it is never a child of two
            // scene objects.
            var oldParent = panel.SceneParent;
            if (oldParent != null)
                oldParent.RemoveChild(panel);

            _placeholder.AddChild(panel);

            Scene.BFSearch<TextSceneObject>("solved_text")
                .ChangeText(_fortuneFilesDto.SolvedGames.Count);

            var tablePlaceHolder = Scene.BFSearch<SceneObject>("table_text");
            var panelStateName = $"text_{_fortuneFilesDto.LastSelection}";
            // When three games are already solved, this round is the fourth, so a LastSelection of
            // 2 gives the state text_2_last instead of text_2.
            if (_fortuneFilesDto.SolvedGames.Count + 1 == 4) // Fourth selection
                panelStateName += "_last";

            tablePlaceHolder.ToState(panelStateName);

            _totalWinText = Scene.BFSearch<TextSceneObject>("win_text");
            _totalWinText.ChangeText(_fortuneFilesDto.TotalWin);
        }

        public async Task<FortuneFilesDto> WaitForResult(Processor processor)
        {
            var selecitonCtx = new Selection(_items);
            var result = await selecitonCtx.SelectionResult();
            // The selection is unsubscribed right after the first result, before the processor
            // round trip.
            selecitonCtx.Unsubscribe();
            var convertedResult = await processor.Process<FortuneFilesDto>(result, new FortuneFilesConverter());

            // Icons holds one value per item, in the same order as _items, and a value above zero
            // counts as a winning item.
            _items.ChangeText(convertedResult.Icons);

            // A LevelAmount above zero shows win on the picked item and the sound; zero or less
            // shows lose.
            if (convertedResult.LevelAmount > 0)
            {
                _itemSound.ToState("win");
                _items[convertedResult.LastSelection].ToState("win");
            }
            else
            {
                _itemSound.ToState("lose");
                _items[convertedResult.LastSelection].ToState("lose");
            }

            // This pause lets the picked item's state show before the total is updated and the
            // other items are revealed.
            await Scene.WaitAsync(2000f);

            _totalWinText.ChangeText(convertedResult.TotalWin);

            // Every item except the picked one gets a dim state. For example, with Icons
            // {0,5,0,0,0} and LastSelection 0, item 1 becomes win_dim and items 2 to 4 become
            // lose_dim.
            for (int i = 0; i < _items.Length; i++)
                if (i != convertedResult.LastSelection)
                    _items[i].ToState(convertedResult.Icons[i] > 0 ? "win_dim" : "lose_dim");

            await Scene.WaitAsync(3000f);

            return convertedResult;
        }
    }
}
