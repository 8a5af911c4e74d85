using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared.Payments.Controller
{
    /// <summary>
    /// Interface of controller that must be loaded on PaymentPage show.
    /// </summary>
    public interface ILoadable
    {
        /// <summary>
        /// Load controller specific data.
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        Task<bool> Load(ControllerBase controller);
    }
}
