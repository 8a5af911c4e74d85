/*
 * Handles an event asynchronously from the current and the previous spin response.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public interface IEventHandler
    {
        Task HandleEvent(SpinResponseEx current, SpinResponseEx previous);
    }
}
