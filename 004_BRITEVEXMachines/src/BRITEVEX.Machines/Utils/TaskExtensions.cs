/*
 * Awaits a task and wraps its result in a MachinesRequestResult; an exception from the task comes
 * out of the await unwrapped.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Common;

namespace BRITEVEX.Machines.Utils
{
    public static class TaskExtensions
    {
        public static async Task<MachinesRequestResult<T>> AsMachinesRequestResult<T>(this Task<T> task)
        {
            return new MachinesRequestResult<T>(await task);
        }
    }
}
