/*
 * Declares the asynchronous action run for a game, given the controller it runs under.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Games.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.Arena.Commands
{
    public interface IGameLongTapActionCommand
    {
        Task Execute(GameModel game, IControllerBase controller);
    }
}
