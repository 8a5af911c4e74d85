/*
 * IEvent carrying a game and a contest id, both fixed at construction through readonly fields.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Events
{
    public class SwitchGameEvent: IEvent
    {
        public readonly GameModel GameModel;
        public readonly long ContestId;

        public SwitchGameEvent(GameModel gameModel, long contestId)
        {
            GameModel = gameModel;
            ContestId = contestId;
        }
    }
}
