/*
 * Declares an asynchronous login command that takes SocialLoginParams and returns no value.
 */
using System.Threading.Tasks;

namespace BRITEVEX.SocialLogin.API.Command
{
    public interface ISocialLoginCommand
    {
        Task Execute(SocialLoginParams param);
    }
}
