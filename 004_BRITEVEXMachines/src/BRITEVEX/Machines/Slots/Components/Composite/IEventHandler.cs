using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    // A slot component that CompositeEventHandlerComponent runs, one after another, on each spin's result (and the one before).
    public interface IEventHandler
    {
        Task HandleEvent(SpinResponseEx current, SpinResponseEx previous);
    }
}
