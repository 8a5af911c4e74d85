/*
 * Immutable record of one queued feature: its id, its trigger name and a trigger id, which is
 * NoTriggerId (-1) when the caller gives none.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core
{
    public class FeatureItem
    {
        public readonly string Trigger;
        public readonly int TriggerId;
        public readonly int Id;

        public FeatureItem(int id, string trigger, int triggerId)
        {
            Id = id;
            Trigger = trigger;
            TriggerId = triggerId;
        }
    }
}
