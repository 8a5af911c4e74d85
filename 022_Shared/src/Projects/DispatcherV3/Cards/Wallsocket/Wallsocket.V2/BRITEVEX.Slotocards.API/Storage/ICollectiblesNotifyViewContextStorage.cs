/*
 * Exposes the view context wrapped in a ReactiveProperty.
 */
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCards.API.Storage
{
    public interface ICollectiblesNotifyViewContextStorage
    {
        ReactiveProperty<IViewContext> ViewContext { get; }
    }
}
