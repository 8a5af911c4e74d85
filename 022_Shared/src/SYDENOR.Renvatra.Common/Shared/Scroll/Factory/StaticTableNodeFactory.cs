/*
 * Meets the same ITableNodeFactory contract as the default factory, but hands creation and sizing
 * entirely to TableNodeStatic.CreateTableNode with the stored game.
 */
using Evtero;
using Evtero.MVC;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.CommonViews.Scroll.Factory
{
    public class StaticTableNodeFactory : ITableNodeFactory
    {
        private readonly Game _game;

        public StaticTableNodeFactory(Game game)
        {
            _game = game;
        }

        public TableNode Create(IDataViewBinding binding, Size size, float columns = 1)
        {
            return TableNodeStatic.CreateTableNode(_game, binding, size, columns);
        }
    }
}
