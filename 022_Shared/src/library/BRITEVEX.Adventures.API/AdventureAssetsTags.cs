/*
 * Asset tag strings for the adventures feature; every value starts with "adventures_", and the
 * popup tags add "popups_" before the popup kind, e.g. PopupsPaystation is
 * "adventures_popups_paystation".
 */
namespace BRITEVEX.Adventures.API
{
    public static class AdventureAssetsTags
    {
        public const string Core = "adventures_core";
        public const string IntoMachine = "adventures_into_machine";
        public const string PopupsEndOfEvent = "adventures_popups_end_of_event";
        public const string PopupsMachineCompleted = "adventures_popups_machine_completed";
        public const string PopupsPaystation = "adventures_popups_paystation";
        public const string PopupsQuestCompleted = "adventures_popups_quest_completed";
        public const string PopupsSelection = "adventures_popups_selection";
        public const string Tutorial = "adventures_tutorial";
        public const string Widget = "adventures_widget";
    }
}
