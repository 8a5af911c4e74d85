/*
 * Asynchronous hook for when the slot stops. Callers can await it before moving on.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    public interface IPromotionSlotStopHandler
    {
        Task OnSlotStop();
    }
}
