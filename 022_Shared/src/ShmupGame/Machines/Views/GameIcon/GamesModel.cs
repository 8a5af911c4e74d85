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

        public GamesModel(Game game, GameIconViewModel[,] games, IGameIconProvider iconProvider)
        {
            _game =  game;
            _games = games;
            _iconProvider = iconProvider;
        }

        public void UpdateSeparatorWidth(int width)
        {
            _separatorWidth = width;
        }

        public void OnAddedToGameLoop()
        {
            Invalidate();
            _readyTask.SetResult(Unit.Nothing);
        }

        public override int ColumnsCount => _games.GetLength(0);

        public override int RowsCount => _games.GetLength(1);

        private GameIconModel GetIconData(Index index)
        {
            var iconData = GameForIndex(index);

            if (iconData.IsClassicDummy)
                return new GameIconDataComingSoonWithoutLabel(iconData);

            if (iconData.IsDummy)
                return new GameIconDataComingSoon(iconData);

            SpriteFrameSheet gameData;

            if (_iconProvider.TryGet(iconData.GameModel, out gameData))
                return new GameIconDataLoaded(iconData, gameData);

            LoadAsync(index);
            return new GameIconDataLoading(iconData);
        }

        private async void LoadAsync(Index idx)
        {
            var vm = GameForIndex(idx);
            using (var q = await _iconProvider.Get(vm.GameModel))
            {
                if (q == null)
                    return;
                await _readyTask.Task;
                await SwitchContext.To(_game);
                this.OnDataChanged(idx, idx);
            }
        }

        public override object Data(Index index)
        {
            var iconData = GameForIndex(index);

            if (iconData == null)
            {
                if (index.Row == 1 || index.Column == 0 || index.Column == _games.GetLength(0) - 1)
                    return new PageSpaceData();

                int newGamesCount = 0;
                for (int i = index.Column + 1; i < _games.GetLength(0) - 1; i++)
                {
                    if (_games[i, 0] == null || _games[i, 1] == null)
                        return new PageSeparatorData(_separatorWidth, false);

                    // Count comming soon games in page segment
                    if (_games[i, 0] != null && !_games[i, 0].IsDummy && _games[i, 0].GameModel.IsComingSoon) 
                        newGamesCount++;

                    if (_games[i, 1] != null && !_games[i, 1].IsDummy && _games[i, 1].GameModel.IsComingSoon) 
                        newGamesCount++;
                }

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
