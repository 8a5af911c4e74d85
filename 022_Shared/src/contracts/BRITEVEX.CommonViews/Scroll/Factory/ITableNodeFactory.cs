/*
 * Creates a TableNode for a data view binding at a given size, with columns as a float defaulting
 * to 1.
 */
using Evtero.Scene.V3.Widgets;
using Evtero.MVC;
using Evtero;

namespace BRITEVEX.CommonViews.Scroll.Factory
{
    public interface ITableNodeFactory
    {
        TableNode Create(IDataViewBinding binding, Size size, float columns = 1);
    }
}
