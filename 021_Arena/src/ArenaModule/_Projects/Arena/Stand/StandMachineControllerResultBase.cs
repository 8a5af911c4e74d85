/*
 * Result that carries the finished controller and the game model it chose or prepared along the
 * stand chain.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Stand
{
    public class StandMachineControllerResultBase : ControllerResultBase
    {
        public StandMachineControllerResultBase(ControllerBase controller, GameModel game) : base(controller)
        {
            Game = game;
        }

        public GameModel Game { get; }
    }
}
