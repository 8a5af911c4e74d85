/*
 * Immutable input made of a game id, a module resource id and a trigger type. All three are set
 * once in the constructor, with no checks.
 */
namespace SM.TimeMachine.Api
{
    public class TimeMachineInputModel
    {
        public TimeMachineInputModel(int gameId, int moduleResourceId, TriggerType triggerType)
        {
            GameId = gameId;
            ModuleResourceId = moduleResourceId;
            TriggerType = triggerType;
        }

        public int GameId { get; }
        public int ModuleResourceId { get; }
        public TriggerType TriggerType { get; }
    }
}
