using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;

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
