/*
 * Start hook that completes asynchronously with a Unit value.
 */
using Evtero;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Controllers
{
    public interface IAsyncableStart
    {
        Task<Unit> OnStartAsync();
    }
}
