/*
 * Creates game icon views through the shared UIFactory, either bare or already initialized; the
 * caller chooses which of the two it needs.
 */
using SYDENOR.Common.View;
using BRITEVEX.Shared.Machines.Views.GameIcon;

namespace BRITEVEX.Shared.Machines.Logic.GameIcon
{
    public class GameIconViewFactory : IGameIconViewFactory
    {
        private readonly UIFactory _uiFactory;

        public GameIconViewFactory(UIFactory factory)
        {
            _uiFactory = factory;
        }

        public GameIconView Create()
        {
            return _uiFactory.Create<GameIconView>();
        }

        public GameIconView CreateAndInitialize()
        {
            return _uiFactory.CreateAndInitialize<GameIconView>();
        }
    }
}
