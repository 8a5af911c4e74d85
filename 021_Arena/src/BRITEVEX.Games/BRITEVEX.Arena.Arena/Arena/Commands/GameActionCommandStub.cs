/*
 * Long-tap action that does nothing, returning an already completed task so awaiting callers
 * continue at once.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Games.API.Model;
using System.Threading.Tasks;
using Core.Utils;

namespace BRITEVEX.Arena.Arena.Arena.Commands
{
    public class GameActionCommandStub : IGameLongTapActionCommand
    {
        public Task Execute(GameModel game, IControllerBase controller)
        {
            return TaskUtils.CompletedTask;
        }
    }
}
