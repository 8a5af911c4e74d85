/*
 * Holds the current view context for collectibles notifications in a reactive property created
 * once in the constructor.
 */
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCards.API.Storage
{
    public class CollectiblesNotifyViewContextStorage : ICollectiblesNotifyViewContextStorage
    {
        public ReactiveProperty<IViewContext> ViewContext { get; }

        public CollectiblesNotifyViewContextStorage()
        {
            ViewContext = new ReactiveProperty<IViewContext>();
        }
    }
}
