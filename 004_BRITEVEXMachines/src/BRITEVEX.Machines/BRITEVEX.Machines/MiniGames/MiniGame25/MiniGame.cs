/*
 * Runs a minigame that alternates between a lobby scene, where a selection is made, and a game
 * round scene built from that selection. On a fresh start, OnStartPreload builds the lobby and
 * OnStart runs it. On a restore, OnRestorePreload reads the saved state and builds either the
 * lobby or the game round, and OnRestore then resumes from that point. The fields hold the current
 * lobby, game round and panel, and the list of selections made so far. Each win sends play back to
 * a freshly built lobby until four selections have been made; after that, or after a loss, the
 * finish popup is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Ext.Scene;
using NewMinigameEngine.Util;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame25.Rounds;
using Evtero.Ext.Scene.Transition;
using BRITEVEX.Machines.Events;

namespace BRITEVEX.Machines.MiniGames.MiniGame25
{
    public class MiniGame : MiniGameBaseNewEngine
    {
		private const float TRANSITION_DURATION = 500;
        private LobbyRound _lobbyRound;
        private GameRound _gameRound;
        private FortuneFilesDto _restoreDto;
        /// <summary>
        /// Gets one entry per game round created, so its count limits how many times play returns
        /// to the lobby.
        /// </summary>
        private List<int> _solvedGames = new List<int>();
        private Panel _panel;

        public override async Task OnStart()
        {
            await LobbyRound();
        }

        private async Task LobbyRound(bool isRestored = false)
        {
            Engine.SetAsCurrentScene(_lobbyRound.Scene);

            if (isRestored)
            {
                _lobbyRound.Restore();
            }
            else
            {
                _lobbyRound.Start();
            }

            FortuneFilesDto selectedGameDto = await _lobbyRound.WaitForResult(Processor);

            // The game round is built before the lobby is disposed, because building it plays the
            // lobby's transition.
            await CreateGameRound(selectedGameDto);

            _lobbyRound.RemoveTransition();
            _lobbyRound.Dispose();

            await StartRoundAnimation();
        }

		private async Task StartRoundAnimation()
		{
			Engine.SetAsCurrentScene(_gameRound.Scene);
			await ActionHelpers.CenterScreenTransition(_gameRound.Scene, TRANSITION_DURATION, true);

			FortuneFilesDto dto = await _gameRound.WaitForResult(Processor);

			// A round counts as won when its level amount is positive.
			bool win = dto.LevelAmount > 0;

            // The count already includes the round just played, so with a fresh start the fourth
            // round ends the game even on a win.
            if (win && _solvedGames.Count < 4)
			{
				// This passes a reference to the same list, so the new lobby sees later additions
				// too.
				dto.SolvedGames = _solvedGames;

				// The next lobby is built while the outgoing transition plays, and it is awaited
				// only once that transition has finished.
				Task<LobbyRound> lobbyRoundTask = Engine.BuildSceneAsync(() => new LobbyRound(dto));

				TransitionSceneObject transSceneObject = await ActionHelpers.CenterScreenTransition(_gameRound.Scene, TRANSITION_DURATION, false);

				_lobbyRound = await lobbyRoundTask;

				_gameRound.Dispose();
				_panel.Dispose();
				transSceneObject.SceneParent.RemoveChild(transSceneObject);

				await LobbyRound();
			}
			else
			{
				await FinishPopup(win);
			}
		}

		private async Task CreateGameRound(FortuneFilesDto selectedGameDto)
		{
			// The panel and the game round are built in parallel while the lobby transition runs,
			// if a lobby exists; on the restore path there is none.
			Task<Panel> panelTask = Engine.BuildSceneAsync(() => new Panel());

            Task<GameRound> gameRoundTask = Engine.BuildSceneAsync(() => new GameRound(selectedGameDto));


            if (_lobbyRound != null)
            {
                await _lobbyRound.Transition();
            }

            await Task.WhenAll(panelTask, gameRoundTask);

			// Reading Result here does not block, since WhenAll has already completed both tasks.
			GameRound gameRound = gameRoundTask.Result;
			_panel = panelTask.Result;
            gameRound.AddPanel(_panel.Scene);
            _gameRound = gameRound;
            _solvedGames.Add(selectedGameDto.LastSelection);
		}

        /// <summary>
        /// Method is called if game was saved before
        /// <para>Method is called before OnStart()</para>
        /// </summary>
        public override async Task OnRestore()
        {
            if (_restoreDto.RoundType == RoundType.Lobby)
            {
                await LobbyRound(true);
            }
            else
            {
                await StartRoundAnimation();
            }
        }

        /// <summary>
        /// Method is called as the our game is going to be started in that case when GameCore is preloaded.
        /// <para>Method is called before OnStart</para>
        /// </summary>
        public override async Task OnStartPreload()
        {
            _lobbyRound = await Engine.BuildSceneAsync(() => new LobbyRound());
        }

        /// <summary>
        /// Method is called as the our game is going to be reinitialized in that case when GameCore is
        /// restored from saved game.
        /// <para>Method is called before OnRestore</para>
        /// </summary>
        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore<FortuneFilesDto>(new FortuneFilesConverter());
            _solvedGames = _restoreDto.SolvedGames;

            if (_restoreDto.RoundType == RoundType.Lobby)
            {
                _lobbyRound = await Engine.BuildSceneAsync(() => new LobbyRound(_restoreDto));
            }
            else
            {
                await CreateGameRound(_restoreDto);
            }
        }

        private async Task FinishPopup(bool isWin)
        {
			bool isReplayAvalilable = await IsReplayAvailable();

            // When a replay is available, no popup is shown and no result is set, but the round
            // and panel are still disposed.
            if(!isReplayAvalilable)
            {
				FinishPopup finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isWin, _solvedGames.Count - 1));
				Engine.AddAsPopup(finishPopup.Scene);
				bool result = await finishPopup.WaitForResult();
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(result));
			}

			_gameRound.Dispose();
			_panel.Dispose();
        }
    }
}
