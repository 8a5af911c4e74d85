/*
 * Runs an async rate-us check within a controller and returns a bool result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Contracts.RateUs
{
    public interface IRateUsCheckCommand
    {
        Task<bool> Execute(ControllerBase controller);
    }
}
