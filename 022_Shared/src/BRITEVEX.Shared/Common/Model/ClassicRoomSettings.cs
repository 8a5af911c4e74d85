/*
 * Holds the classic-room flags and counters, either empty or copied field by field from a
 * GetSlotoClassicInfoResponse.
 */
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Shared.Common.Model
{
    public class ClassicRoomSettings
    {
        public bool ShowIntroPopup;
        public bool ShowSlotoClassicsPopup;
        public int UnlockedGames;
        public int GamesUnlockedEachTime;
        public int AllGamesUnlockLevel;
        public int GamesAmount;


        public ClassicRoomSettings()
        {
            
        }

        /// <summary>
        /// The response does not supply GamesAmount, so it keeps its default of 0 after this
        /// constructor and has to be set elsewhere.
        /// </summary>
        public ClassicRoomSettings(GetSlotoClassicInfoResponse response)
        {
            ShowIntroPopup = response.should_user_see_intro_popup;
            ShowSlotoClassicsPopup = response.need_to_show_sloto_classics_popup;
            GamesUnlockedEachTime = response.machines_to_unlock_each_time;
            AllGamesUnlockLevel = response.sloto_classics_level_threshold;
            UnlockedGames = response.unlocked_machines_count;
        }
        
    }
}
