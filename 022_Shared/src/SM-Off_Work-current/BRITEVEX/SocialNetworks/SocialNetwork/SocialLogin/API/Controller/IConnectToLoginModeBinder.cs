/*
 * Declares a single Bind call that takes LoginParams.
 */
namespace BRITEVEX.SocialLogin.API.Controller
{
    public interface IConnectToLoginModeBinder
    {
        void Bind(LoginParams loginParams);
    }
}
