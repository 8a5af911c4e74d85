/*
 * Turns a game id plus its preloaded bonus data into a running IMiniGame, choosing one of two
 * setup paths from the class registered for that id. Classes that implement IMiniGameEngine get a
 * fresh container-resolved instance, which is given its id and initialized with the session and
 * the navigator. Classes derived from MiniGameBaseNewEngine reuse the instance already carried by
 * the preloader result. That instance is initialized and wrapped in MiniGameNewEngineAdapter. Any
 * other class is rejected.
 */
using System;
using System.Reflection;
using Autofac;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    public class MiniGameInitializer
    {
        private readonly MiniGameFactory _miniGameFactory;
        private readonly ILifetimeScope _lifeTimeScope;
        private readonly Navigator _navigator;

        public MiniGameInitializer(MiniGameFactory miniGameFactory, ILifetimeScope lifeTimeScope, Navigator navigator)
        {
            _miniGameFactory = miniGameFactory;
            _lifeTimeScope = lifeTimeScope;
            _navigator = navigator;
        }

        /// <summary>
        /// Ids missing from the factory throw NotImplementedException from GetMinigameType before
        /// any engine check runs.
        /// </summary>
        public IMiniGame Init(int gameId, BRITEVEX.Shared.Common.Model.GameSession gameSession, SceneObject canvas,
            BonusPreloaderResultBase preloaderResult, IMiniGameApi miniGameApi, IReplayBonus replayBonus)
        {
            var minigameType = _miniGameFactory.GetMinigameType(gameId);

            // The old-engine check comes first, so a class matching both checks takes the old
            // path.
            if (typeof (IMiniGameEngine).GetTypeInfo().IsAssignableFrom(minigameType.GetTypeInfo()))
            {
                return
                    InitializeOldEngineGame(
                        gameId,
                        gameSession,
                        canvas,
                        preloaderResult,
                        miniGameApi,
                        replayBonus         
                    );
            }

            // On this path the factory never creates an object and gameId and gameSession are not
            // used. The mini-game comes from the preloader result.
            if (typeof (MiniGameBaseNewEngine).GetTypeInfo().IsAssignableFrom(minigameType.GetTypeInfo()))
            {
                return
                    InitializeNewEngineGame(
                        canvas,
                        preloaderResult,
                        miniGameApi,
                        replayBonus
                    );
            }

            throw new NotSupportedException(minigameType.Name);
        }

        private IMiniGame InitializeNewEngineGame(SceneObject canvas,
            BonusPreloaderResultBase preloaderResult, IMiniGameApi miniGameApi, IReplayBonus replayBonus)
        {
            // Throws InvalidCastException if the caller passed a preloader result of another kind.
            // The caller must match the result kind to the engine of the game id.
            var minigameResult = (NewBonusPreloaderResult)preloaderResult;
            MiniGameBaseNewEngine miniGame = minigameResult.MiniGameInstance;
            miniGame.Init(
                _lifeTimeScope.Resolve<Game>(),
                _lifeTimeScope.Resolve<MachineScreenController>(),
                _lifeTimeScope.Resolve<UIFactory>(),
                canvas,
                miniGameApi,
                replayBonus
            );

            // The adapter reads the same instance and its start response from the result.
            return new MiniGameNewEngineAdapter(minigameResult);
        }

        private IMiniGameEngine InitializeOldEngineGame(int gameId, 
            BRITEVEX.Shared.Common.Model.GameSession gameSession, SceneObject canvas,
            BonusPreloaderResultBase preloaderResult, IMiniGameApi miniGameApi, IReplayBonus replayBonus)
        {
            // Old-engine games need a BonusPreloaderResult, and any other kind fails this cast.
            var minigameResult = (BonusPreloaderResult)preloaderResult;
            // GameId is assigned before Init, so the id is already set while Init runs.
            var minigame = _miniGameFactory.GetMinigame<IMiniGameEngine>(gameId);
            minigame.GameId = gameId;
            minigame.Init(
                _lifeTimeScope.Resolve<Game>(),
                gameSession,
                minigameResult,
                _lifeTimeScope.Resolve<MachineScreenController>(),
                _lifeTimeScope.Resolve<UIFactory>(),
                miniGameApi,
                replayBonus,
                canvas,
                _navigator
            );

            return minigame;
        }
    }
}
