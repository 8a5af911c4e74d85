/*
 * Requests a spin; IsFreeSpin is fixed at construction because its setter is private.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    internal class DoSpinEvent : IEvent
    {
        public bool IsFreeSpin { get; private set; }

        public DoSpinEvent(bool isFreeSpin)
        {
            IsFreeSpin = isFreeSpin;
        }
    }
}
