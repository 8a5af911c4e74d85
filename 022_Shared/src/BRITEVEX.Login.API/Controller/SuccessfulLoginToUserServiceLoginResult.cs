/*
 * Controller result carrying no data beyond the controller handed to its base class.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Login.API.Controller
{
    public class SuccessfulLoginToUserServiceLoginResult : ControllerResultBase
    {
        public SuccessfulLoginToUserServiceLoginResult(ControllerBase controller)
            : base(controller)
        {
        }
    }
}
