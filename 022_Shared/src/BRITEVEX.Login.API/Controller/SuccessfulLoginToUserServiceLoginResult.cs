using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Login.API.Controller
{
    /// <summary>The login controller's result when the user service logged the user in (the game session is made).</summary>
    public class SuccessfulLoginToUserServiceLoginResult : ControllerResultBase
    {
        public SuccessfulLoginToUserServiceLoginResult(ControllerBase controller)
            : base(controller)
        {
        }
    }
}
