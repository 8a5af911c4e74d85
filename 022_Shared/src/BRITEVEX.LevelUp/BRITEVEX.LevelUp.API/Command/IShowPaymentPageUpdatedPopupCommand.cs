/*
 * Asynchronous command contract that takes a concrete ControllerBase rather than the
 * IControllerBase interface.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.LevelUp.API.Command
{
    public interface IShowPaymentPageUpdatedPopupCommand
    {
        Task Execute(ControllerBase controller);
    }
}
