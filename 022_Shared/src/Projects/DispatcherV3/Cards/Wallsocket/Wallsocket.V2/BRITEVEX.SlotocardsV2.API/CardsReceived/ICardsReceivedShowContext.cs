/*
 * Carries the view context for showing received cards. The interface name differs from the file
 * name.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.CardsReceived
{
    public interface ICardsReceivedContext
    {
        IViewContext ViewContext { get; }
    }
}
