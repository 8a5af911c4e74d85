/*
 * Table model for a grid of game icons, with columns taken from the first array dimension and rows
 * from the second. One constructor takes local icon view models and provider. The other takes
 * games API arena items and keeps only the entries that are game icons, leaving the rest null.
 * Data chooses what each cell shows: a non-game arena item as it is, spacing or a page separator
 * for an empty cell, and an icon state for a game. A missing sprite starts an asynchronous load.
 * When it succeeds, the load waits for OnAddedToGameLoop, switches to the game context and reports
 * that cell as changed, unless SetCancelSpriteLoading was called.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using Evtero.Graphics;
using Evtero.MVC;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Icons;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GamesModel : AbstractTableModel
    {
        private readonly Game _game;
        private readonly TaskCompletionSource<Unit> _readyTask = new TaskCompletionSource<Unit>();

        private readonly GameIconViewModel[,] _games;
        private readonly IGameIconProvider _iconProvider;
        private int _separatorWidth;
        private readonly BRITEVEX.Games.API.Model.ArenaIconViewModel[,] _arenaIcons;
        private readonly BRITEVEX.Games.API.GameIcon.IGameIconProvider _gamesIconProvider;
        private bool _cancelSpriteLoading;

        public GamesModel(Game game, GameIconViewModel[,] games, IGameIconProvider iconProvider)
        {
            _game =  game;
            _games = games;
            _iconProvider = iconProvider;
        }

        public GamesModel(Game game, BRITEVEX.Games.API.Model.ArenaIconViewModel[,] arenaIcons, BRITEVEX.Games.API.GameIcon.IGameIconProvider iconProvider)
        {
            _game = game;
            _arenaIcons = arenaIcons;
            _gamesIconProvider = iconProvider;
            // Arena items that are not game icons become null here; Data returns those items
            // directly from _arenaIcons, before it looks at _games.
            _games = new GameIconViewModel[arenaIcons.GetLength(0), arenaIcons.GetLength(1)];
            for (int i = 0; i < arenaIcons.GetLength(0); i++)
                for (int j = 0; j < arenaIcons.GetLength(1); j++)
                    _games[i, j] = arenaIcons[i, j] as BRITEVEX.Games.API.Model.GameIconViewModel;
        }

        public void SafeInvalidate()
        {
            // Calls before OnAddedToGameLoop are dropped, which is harmless because
            // OnAddedToGameLoop invalidates the whole model itself.
            if (_readyTask.Task.IsCompleted)
                Invalidate();
        }

        public void SetCancelSpriteLoading()
        {
            _cancelSpriteLoading = true;
        }

        private bool TryGetIcon(GameIconViewModel icon, out SpriteFrameSheet sheet)
        {
            // Exactly one of the two providers is set, depending on which constructor ran.
            if (_gamesIconProvider != null)
                return _gamesIconProvider.TryGet(icon.GamesIcon.GameModel, out sheet);
            return _iconProvider.TryGet(icon.GameModel, out sheet);
        }

        public void UpdateSeparatorWidth(int width)
        {
            _separatorWidth = width;
        }

        public void OnAddedToGameLoop()
        {
            Invalidate();
            // Completes the ready task that LoadAsync waits on. TaskCompletionSource.SetResult
            // throws on a second call, so this method must run only once.
            _readyTask.SetResult(Unit.Nothing);
        }

        public override int ColumnsCount => _games.GetLength(0);

        public override int RowsCount => _games.GetLength(1);

        private GameIconModel GetIconData(Index index)
        {
            var iconData = GameForIndex(index);

            // The classic dummy check comes first, so a cell that is both kinds shows no label.
            if (iconData.IsClassicDummy)
                return new GameIconDataComingSoonWithoutLabel(iconData);

            if (iconData.IsDummy)
                return new GameIconDataComingSoon(iconData);

            SpriteFrameSheet gameData;

            if (TryGetIcon(iconData, out gameData))
                return new GameIconDataLoaded(iconData, gameData);

            // Fire-and-forget load. Every Data call for a cell whose sheet is not cached starts
            // another load.
            LoadAsync(index);
            return new GameIconDataLoading(iconData);
        }

        private async void LoadAsync(Index idx)
        {
            var vm = GameForIndex(idx);
            if (_gamesIconProvider != null)
            {
                var sheet = _gamesIconProvider.Get(vm.GamesIcon.GameModel);
                if (sheet == null)
                    return;
                // The wait keeps change notifications from firing before the model has joined the
                // game loop. The switch then raises them on the game's context.
                await _readyTask.Task;
                await SwitchContext.To(_game);
                if (!_cancelSpriteLoading)
                    this.OnDataChanged(idx, idx);
                return;
            }
            // The loaded sheet is disposed when this block ends, after the change notification has
            // been raised.
            using (var q = await _iconProvider.Get(vm.GameModel))
            {
                if (q == null)
                    return;
                await _readyTask.Task;
                await SwitchContext.To(_game);
                if (!_cancelSpriteLoading)
                    this.OnDataChanged(idx, idx);
            }
        }

        public override object Data(Index index)
        {
            var arenaItem = _arenaIcons?[index.Column, index.Row];
            if (arenaItem != null && !(arenaItem is BRITEVEX.Games.API.Model.GameIconViewModel))
                return arenaItem;

            var iconData = GameForIndex(index);

            if (iconData == null)
            {
                // An empty cell in row 1, in the first column or in the last column is plain
                // spacing.
                if (index.Row == 1 || index.Column == 0 || index.Column == _games.GetLength(0) - 1)
                    return new PageSpaceData();

                // Any other empty cell, an inner one in row 0, becomes a separator. It scans the
                // columns to its right, stopping before the last one, until it finds a column with
                // an empty cell, and counts the real coming-soon games it passes. Example: an
                // empty cell at column 3, columns 4 and 5 full with one coming-soon game, and
                // column 6 with an empty cell gives a separator with the indicator on.
                int newGamesCount = 0;
                for (int i = index.Column + 1; i < _games.GetLength(0) - 1; i++)
                {
                    if (_games[i, 0] == null || _games[i, 1] == null)
                        return new PageSeparatorData(_separatorWidth, newGamesCount > 0);

                    // Count comming soon games in page segment
                    if (_games[i, 0] != null && !_games[i, 0].IsDummy && _games[i, 0].GameModel.IsComingSoon) 
                        newGamesCount++;

                    if (_games[i, 1] != null && !_games[i, 1].IsDummy && _games[i, 1].GameModel.IsComingSoon) 
                        newGamesCount++;
                }

                // Reached when no column with an empty cell appears before the last column.
                return (newGamesCount > 0) ? new PageSeparatorData(_separatorWidth, true) : new PageSeparatorData(_separatorWidth, false);
            }
            return GetIconData(index);
        }

        public GameIconViewModel GameForIndex(Index index)
        {
            return _games[index.Column, index.Row];
        }
    }
}
