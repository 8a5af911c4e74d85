/*
 * Asynchronously checks for an app update using the given controller.
 */
namespace BRITEVEX.Arena.Init
{
    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;

    public interface IUpdateChecker
    {
        Task Check(ControllerBase controller);
    }
}
