/*
 * Icon states passed to GameIconView. The abstract base keeps the game's view model, and three
 * subclasses add nothing but their type: loading, coming soon, and coming soon without a label.
 * GamesModel.GetIconData picks among them per cell.
 */
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public abstract class GameIconModel
    {
        public GameIconViewModel GameIconViewModel { get; private set; }

        protected GameIconModel(GameIconViewModel gameIconViewModel)
        {
            GameIconViewModel = gameIconViewModel;
        }
    }

    public class GameIconDataLoading : GameIconModel
    {
        public GameIconDataLoading(GameIconViewModel gameIconViewModel)
            : base(gameIconViewModel)
        {
        }
    }

    public class GameIconDataComingSoon : GameIconModel
    {
        public GameIconDataComingSoon(GameIconViewModel gameIconViewModel)
            : base(gameIconViewModel)
        {
        }
    }

    public class GameIconDataComingSoonWithoutLabel : GameIconModel
    {
        public GameIconDataComingSoonWithoutLabel(GameIconViewModel gameIconViewModel)
            : base(gameIconViewModel)
        {
        }
    }
}
