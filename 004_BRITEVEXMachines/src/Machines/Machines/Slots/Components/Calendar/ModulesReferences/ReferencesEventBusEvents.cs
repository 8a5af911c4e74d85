/*
 * Event names used on the in-game store topic; CalendarComponent publishes InitInGameStore with
 * them.
 */
namespace BRITEVEX.Machines.Slots.Components.Calendar.ModulesReferences
{
    public class ReferencesEventBusEvents
    {
        public const string InitInGameStore = "SM.InitInGameStore";
        public const string ShowInGameStore = "SM.ShowInGameStore";
        public const string GameManiaBought = "SM.GameManiaBought";
    }
}
