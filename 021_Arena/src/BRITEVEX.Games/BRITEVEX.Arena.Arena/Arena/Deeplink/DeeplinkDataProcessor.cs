/*
 * Declares processing of an open-popup deeplink under a given controller, with an asynchronous
 * boolean result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    public interface IOpenPopupDeeplinkProcessor
    {
        Task<bool> ProcessOpenPopupDeeplink(OpenPopupDeeplink deeplink, ControllerBase controller);
    }    
}
