/*
 * Machine controller contract that owns the top panel and the preloader controller. It redirects
 * on a preloader result, registers shared types, and is initialized with a contest id and later
 * disposed.
 */
using EventBus;
using System.Reflection;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Bind
{
    public interface IMachineGameController
    {
        IFaceliftMachinesTopPanel MachineTopPanel { get; }

        ISlotPreloaderController SlotPreloaderController { get; }

        Task Redirect(IPreloaderResult result);

        void RegisterTypes(System.Collections.Generic.IEnumerable<TypeInfo> allMachinesSharedSfTypes);

        void OnInitialization(long contestId);

        void OnDispose();
    }
}
