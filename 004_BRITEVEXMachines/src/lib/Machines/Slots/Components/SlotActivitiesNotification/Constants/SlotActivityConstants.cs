/*
 * String keys under which the notification component stores and reads each activity flag when it
 * builds the slot activity context; the component's evaluator table uses these same literal
 * values.
 */
namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Constants
{
    /// <summary>
    /// Each value must equal its key in the component's evaluator table, because the component
    /// reads all six results back by these constants and a mismatch throws KeyNotFoundException.
    /// </summary>
    public class SlotActivityConstants
    {
        public const string AreFreespinsActive = "AreFreespinsActive";
        public const string AreRespinsActive = "AreRespinsActive";
        public const string AreAnyBonusesActive = "AreAnyBonusesActive";
        public const string AreAnyMinigamesActive = "AreAnyMinigamesActive";
        public const string AreAnyModulesMinigameActive = "AreAnyModulesMinigameActive";
        public const string AreAnyPopupsLeft = "AreAnyPopupsLeft";
    }
}
