/*
 * Holds the state and the rebuild path shared by the arena model builders. Each instance keeps
 * lists of real and dummy icons that subclasses fill through AddGamesToList during a first build.
 * RebuildModel lets the icon builder regenerate its icons and replaces only the dummy list. It
 * then builds the map grid and hands it to the ModifyModel hook, which does nothing unless a
 * subclass overrides it.
 */
using System.Collections.Generic;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Common.Model;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;

namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    public class ArenaModelBuilderBase
    {
        private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;
        /// <summary>
        /// Real icons accumulate across builds on the same instance, and nothing here clears this
        /// list. RemoveGame only takes out single entries.
        /// </summary>
        private readonly List<GameIconViewModel> _games;
        private readonly List<GameIconViewModel> _dummyGames;
        protected readonly GameSession GameSession;

        public List<GameIconViewModel> Games => _games;
        public List<GameIconViewModel> DummyGames => _dummyGames;

        public IGameIconViewModelBuilder GameIconViewModelBuilder => _gameIconViewModelBuilder;

        public ArenaModelBuilderBase(IGameIconViewModelBuilder gameIconViewModelBuilder, GameSession gameSession)
        {
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
            GameSession = gameSession;
            _games = new List<GameIconViewModel>();
            _dummyGames = new List<GameIconViewModel>();
        }

        /// <summary>
        /// Unlike a first build, this path leaves the real-game list untouched and refreshes only
        /// the dummies. ModifyModel runs after the grid exists, so overrides see final cell
        /// positions.
        /// </summary>
        public virtual ArenaIconViewModel[,] RebuildModel(int gamesPerPage, ArenaRoom arenaRoom)
        {
            var list = _gameIconViewModelBuilder.RebuildGameIcons(gamesPerPage, arenaRoom, ArenaNavigationType.Map);

            UpdateDummyIconList(list);

            var model = _gameIconViewModelBuilder.BuildArenaModel(list, gamesPerPage, ArenaNavigationType.Map);

            ModifyModel(model);

            return model;
        }

        public void RemoveGame(GameIconViewModel game)
        {
            if (_games.Contains(game))
            {
                _games.Remove(game);
            }
            // The icon builder is told to remove the game even when it is absent from the local
            // list.
            _gameIconViewModelBuilder.RemoveGame(game);
        }

        /// <summary>
        /// Icons are split by IsDummy and appended without clearing, so a second call on the same
        /// instance adds its entries again.
        /// </summary>
        protected void AddGamesToList(List<GameIconViewModel> games)
        {
            foreach (var game in games)
            {
                if (!game.IsDummy)
                    _games.Add(game);
                else
                    _dummyGames.Add(game);
            }
        }

        /// <summary>
        /// Clearing first makes the dummy list reflect only the latest rebuild, and non-dummy icons
        /// are skipped.
        /// </summary>
        protected void UpdateDummyIconList(List<GameIconViewModel> games)
        {
            _dummyGames.Clear();

            foreach (var game in games)
            {
                if (!game.IsDummy)
                    continue;

                _dummyGames.Add(game);
            }
        }

        protected virtual void ModifyModel(ArenaIconViewModel[,] model) { }
    }
}
