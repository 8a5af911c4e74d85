/*
 * String keys shared by personal jackpot code: the popup event names, the animation channel id,
 * and the id of the jackpot panel node that PersonalJackpotsView searches for.
 */
namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots
{
    public class PersonalJackpotsConstants
    {
        public const string PersonalJackpotsShowPopups = "PersonalJackpots.ShowPopups";
        public const string PersonalJackpotsCloseAllPopups = "PersonalJackpots.CloseAllPopups";

        public const string PersonalJackpotChannelId = "PersonalJackpotChannel";
        public const string PersonalJackpotPanelId = "personal_jackpots_panel";
        public const string EmptyPattern = "{0}";
        public const string PersonalJackpotFeatureId = "PersonalJackpotFeature";
    }
}
