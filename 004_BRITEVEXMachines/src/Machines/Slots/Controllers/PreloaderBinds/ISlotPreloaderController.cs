/*
 * Preloader controller contract exposing its controller base and a task that yields the preloader
 * result.
 */
using SYDENOR.Common.Controllers.Infra;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Bind
{
    public interface ISlotPreloaderController
    {
        ControllerBase GetControllerBase { get; }

        Task<IPreloaderResult> PreloaderResult1 { get; }
    }
}
