using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.PayTable
{
    public partial class OpenPayTableEvent : IEvent
    {
    }
}
