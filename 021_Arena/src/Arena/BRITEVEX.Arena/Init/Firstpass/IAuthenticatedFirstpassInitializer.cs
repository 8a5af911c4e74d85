/*
 * Asynchronous first-pass initialization for an authenticated user, run against a controller.
 */
namespace BRITEVEX.Arena.Init.Firstpass
{
    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;

    public interface IAuthenticatedFirstpassInitializer
    {
        Task Execute(ControllerBase controller);
    }
}
