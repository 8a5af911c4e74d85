/*
 * Holds one event source that carries spin responses to subscribers.
 */
using BRITEVEX.Machines.Networking.Model;
using Core.Events;

namespace BRITEVEX.Machines
{
    public class MachineComunicator
    {
        public readonly EventSource<SpinResponseEx> SpinResponse = new EventSource<SpinResponseEx>();

    }
}
