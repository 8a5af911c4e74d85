/*
 * Contract for an async command that takes a controller, a challenge id and an impression stream
 * model.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SM.ClansChallenges.API.Public.Model;

namespace SM.ClansChallenges.API.Public.Command
{
    public interface IOpenClanChallengesArenaSimpleCommand
    {
        Task ExecuteSimple(IControllerBase controller, string challengeId, ImpressionEventStreamModel streamModel);
    }
}
