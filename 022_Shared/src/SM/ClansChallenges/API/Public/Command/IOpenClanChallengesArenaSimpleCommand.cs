using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SM.ClansChallenges.API.Public.Model;

namespace SM.ClansChallenges.API.Public.Command
{
    /// <summary>
    /// Opens the clan arena on the clan challenges widget of the given challenge, over the given controller, and reports
    /// the impression with the given model (OpenClanChallengesArenaAction).
    /// </summary>
    public interface IOpenClanChallengesArenaSimpleCommand
    {
        Task ExecuteSimple(IControllerBase controller, string challengeId, ImpressionEventStreamModel streamModel);
    }
}
