/*
 * Empty event, bubbled when the store bonus indicator is clicked.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.StoreBonus.Events
{
    public class OpenBuyCoinsEvent : IEvent
    {
        public OpenBuyCoinsEvent()
        {
        }
    }
}
