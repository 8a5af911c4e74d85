/*
 * Shared state for MaintenanceErrorConveyorStep: a callback to run and an optional task to await.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Login.Maintenance
{
    public class MaintenanceErrorHandlerWaiter
    {
        public Action OnMaintenanceError = () => { };
        public Task Waiter;
    }
}
