using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.PayTable
{
    /// <summary>
    /// The slot event that opens the machine's paytable: the newer bottom panel's paytable button dispatches it
    /// through the slot's event dispatcher (PaytablePresenter), and the paytable component shows the paytable on it
    /// (DefaultPayTableComponent.cs holds the rest of this class).
    /// </summary>
    public partial class OpenPayTableEvent : IEvent
    {
    }
}
