/*
 * Opens the time machine for a trigger type, either returning a Task of the resulting model or
 * with no result. It also reads the current state asynchronously and cancels a payment described
 * by its info.
 */
using SM.TimeMachine.Api;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components.TimeMachine
{
    public interface ITimeMachineSlotComponent
    {
        Task<TimeMachineModel> OpenTimeMachineWithResult(TriggerType triggerType);
        void OpenTimeMachine(TriggerType triggerType);
        Task<TimeMachineModel> GetTimeMachineState();
        void CancelPayment(TimeMachinePaymentInfo paymentInfo);
    }
}
