/*
 * Carries the view context for the cards received flow, set once in the constructor.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.CardsReceived
{
    public class CardsReceivedContext : ICardsReceivedContext
    {
        public CardsReceivedContext(IViewContext viewContext)
        {
            ViewContext = viewContext;
        }
        
        public IViewContext ViewContext { get; }
    }
}
