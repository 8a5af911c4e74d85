/*
 * Shows the lobby with four game buttons, the solved and remaining counts and the running total
 * win, then waits for the player to pick a game. _solvedGames holds 1-based game numbers. The dto
 * constructor keeps the dto's own list, and WaitForResult puts that same list back into the
 * converted result. Start or Restore sets which buttons can be touched before selection. After a
 * pick, Transition plays a circle transition centred on the chosen button, and RemoveTransition
 * detaches it again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Scene.Transition;
using Evtero.Scene;
using Evtero.SceneV2.Builders;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame25.Rounds
{
    internal class LobbyRound : SceneBase
    {
        private AbstractButton[] _items;
        private TextSceneObject _solvedGamesText;
        private TextSceneObject _allAvalaibleGamesText;
        private TextSceneObject _totalWinText;
        private SceneObject _bgSong;

        private readonly long _totalWin;
        /// <summary>
        /// The dto constructor replaces this with the dto's list reference, so this list and the
        /// dto share one list.
        /// </summary>
        private readonly List<int> _solvedGames = new List<int>();

        private AbstractButton _itemSelected;

        private TransitionSceneObject _transitionScene;

        protected override string ScenePath => "bonus/intro/scene.object";

        public LobbyRound()
        {
        }

        public LobbyRound(FortuneFilesDto dto)
        {
            _totalWin = dto.TotalWin;
            _solvedGames = dto.SolvedGames;
        }

        protected override void OnInitialize()
        {
            _items = Scene.Select<AbstractButton>("game{0}", 4).ToArray();
            _solvedGamesText = Scene.BFSearch<TextSceneObject>("solved_text");
            _allAvalaibleGamesText = Scene.BFSearch<TextSceneObject>("mysteries_text");
            _totalWinText = Scene.BFSearch<TextSceneObject>("win_text");
            _bgSong = Scene.BFSearch<SceneObject>("background_sound");
        }

        /// <summary>
        /// This relies on OnInitialize having already found the text objects and buttons.
        /// </summary>
        protected override void Init()
        {
            _solvedGamesText.ChangeText(_solvedGames.Count);
            // The remaining count is the number of buttons minus the number solved, so 4 buttons
            // with 1 solved shows 3.
            _allAvalaibleGamesText.ChangeText(_items.Length - _solvedGames.Count);
            _totalWinText.ChangeText(_totalWin);
        }

        public void Start()
        {
            // With nothing solved, buttons keep their scene defaults and the background song is
            // not started here.
            if (_solvedGames.Count == 0) return;

            // The last entry is treated as the newest solve. For example, the list {2,4} gives
            // lastOne 3: button 3 plays solved_anim, button 1 gets solved_static, and buttons 0
            // and 2 stay touchable.
            var lastOne = _solvedGames.Last() - 1; // _solvedGames has idx beginning from 1
            for (int idx = 0; idx < _items.Length; idx++)
            {
                if (_solvedGames.Contains(idx + 1)) // _solvedGames has idx beginning from 1
                {
                    _items[idx].IsTouchable = false;

                    if (lastOne != idx)
                        _items[idx].ToState("solved_static");
                }
                else
                    _items[idx].IsTouchable = true;
            }

            if (lastOne >= 0)
                _items[lastOne].ToState("solved_anim");

            StartBackgroundSong();
        }

        public void Restore()
        {
            // Unlike Start, every solved button plays solved_anim, and unsolved buttons keep their
            // current touchability.
            for (int i = 0; i < _solvedGames.Count; i++)
            {
                var idx = _solvedGames[i] - 1; // _solvedGames has idx beginning from 1
                _items[idx].IsTouchable = false;
                _items[idx].ToState("solved_anim");
            }

            StartBackgroundSong();
        }

        private void StartBackgroundSong()
        {
            // Going to stop before default makes the default state be entered again even if the
            // song is already in it.
            _bgSong.ToState("stop");
            _bgSong.ToState("default");
        }

        public async Task<FortuneFilesDto> WaitForResult(Processor processor)
        {
            var selecitonCtx = new Selection(_items);
            var result = await selecitonCtx.SelectionResult();
            selecitonCtx.Unsubscribe();

            // The chosen button is kept for Transition, which needs its position and size.
            _itemSelected = _items[result.SelectedIndex];
            // The index is shifted to 1-based to match _solvedGames, so tapping the first button
            // sends 1.
            result.SelectedIndex++;
            var converterResult = await processor.Process<FortuneFilesDto>(result, new FortuneFilesConverter());
            // The total win and the solved list come from this lobby, not from the converter's
            // output.
            converterResult.TotalWin = _totalWin;
            converterResult.SolvedGames = _solvedGames;
            return converterResult;
        }

        public async Task Transition()
        {
            // Half the button's size is added to its Position to get its centre, so a 200x100
            // button at (40,60) centres at (140,110).
            var pWidth = _itemSelected.Model.Size.Width * 0.5f;
            var pHeight = _itemSelected.Model.Size.Height * 0.5f;
            Rectangle coordinateSystem = new Rectangle();
            // The coordinate system is read through ContextMarshaller with Scene.Game and copied
            // into the local before use.
            ContextMarshaller.Marshal(Scene.Game, () => coordinateSystem = Scene.Game.GraphicsDevice.CoordinateSystem);
            var parentTransitionPosition = new Vector2D(coordinateSystem.Left, coordinateSystem.Top);
            var parentTransitionSize = new Size(coordinateSystem.Width, coordinateSystem.Height);

            var buttonPosition = _itemSelected.Model.Position + new Vector2D(pWidth, pHeight);
            // The centre is scaled by the scene's X and Y scale. The transition spans the full
            // coordinate system, with its width passed as the size argument.
            _transitionScene = Scene.SceneParent.PrepareCircleTransition(parentTransitionPosition, parentTransitionSize, coordinateSystem.Width, buttonPosition * new Vector2D(Scene.Model.Scale.X, Scene.Model.Scale.Y));
            await _transitionScene.CircleTransition(0, 500f);
        }

        public void RemoveTransition()
        {
            // The null checks let this run even when the scene or its parent is gone.
            // _transitionScene is set only by Transition.
            if (Scene != null && Scene.SceneParent != null)
                Scene.SceneParent.RemoveChild(_transitionScene);
        }
    }
}
