/*
 * Holds the scene paths, object ids and state names that drive the bonus game's intro, round and
 * win scenes. Ids and states ending in _Pattern carry a {0} slot for string formatting. Each
 * _Count constant gives how many numbered objects of that kind a scene has. Every member is a
 * compile-time string or int, so the class needs no instance.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class Constants
    {
        /// <summary>
        /// IntroPopup loads this same literal path.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";

        /// <summary>
        /// Numbered click objects in the intro scene, five of them per IntroScene_Clicks_Count,
        /// each switched between the play and off states below.
        /// </summary>
        public const string IntroScene_Clicks_Id_Pattern = "click_{0}";
        public const int IntroScene_Clicks_Count = 5;
        public const string IntroScene_Click_Play_State = "play";
        public const string IntroScene_Click_Off_State = "off";

        public const string IntroScene_BgSound_Id = "bg_sound";
        public const string IntroScene_BgSound_Play_State = "play";
        public const string IntroScene_BgSound_Off_State = "off";

        public const string IntroScene_Multiplier_Id = "multiplier";
        public const string IntroScene_Multiplier_Play_State = "play";
        public const string IntroScene_Multiplier_Off_State = "off";

        /// <summary>
        /// The round scene defines an object with the same id; each id is looked up within its own
        /// scene, so the two don't clash.
        /// </summary>
        public const string IntroScene_PostDimTimer_Id = "post_dim_timer";
        public const string IntroScene_PostDimTimer_Default_State = "default";
        public const string IntroScene_PostDimTimer_Timer_State = "timer";

        public const string IntroScene_Items_Id_Pattern = "item_{0}";
        public const int IntroScene_Items_Count = 5;
        public const string IntroScene_Item_Up_State = "up";
        /// <summary>
        /// The dimmed and win item states are patterns too, so both the item id and its state name
        /// take a formatted value.
        /// </summary>
        public const string IntroScene_Item_Dimmed_State_Pattern = "dimmed_{0}";
        public const string IntroScene_Item_Win_State_Pattern = "win_{0}";

        /// <summary>
        /// Round scenes are separate files, one per round number filled into {0}, and the ids that
        /// follow are given once for all of them.
        /// </summary>
        public const string RoundScene_Path_Pattern = "bonus/round{0}/scene.object";

        public const string RoundScene_Sounds_Id_Pattern = "sound_{0}";
        public const int RoundScene_Sounds_Count = 4;
        public const string RoundScene_Sound_Play_State = "play";
        public const string RoundScene_Sound_Off_State = "off";

        public const string RoundScene_SoundClick_Id = "sound_click";
        public const string RoundScene_SoundClick_Play_State = "play";
        public const string RoundScene_SoundClick_Off_State = "off";

        public const string RoundScene_SoundApplause_Id = "sound_applause";
        public const string RoundScene_SoundApplause_Play_State = "play";
        public const string RoundScene_SoundApplause_Off_State = "off";

        public const string RoundScene_SoundLose_Id = "sound_lose";
        public const string RoundScene_SoundLose_Play_State = "play";
        public const string RoundScene_SoundLose_Off_State = "off";

        public const string RoundScene_SoundWin_Id = "sound_win";
        public const string RoundScene_SoundWin_Play_State = "play";
        public const string RoundScene_SoundWin_Off_State = "off";

        public const string RoundScene_PostDimTimer_Id = "post_dim_timer";
        public const string RoundScene_PostDimTimer_Default_State = "default";
        public const string RoundScene_PostDimTimer_Timer_State = "timer";

        public const string RoundScene_TotalWin_Id = "total_win";

        public const string RoundScene_Board_Id = "board";
        /// <summary>
        /// The board's state name takes a formatted value, so an argument of 1 gives the state
        /// board_1.
        /// </summary>
        public const string RoundScene_Board_Board_State_Pattern = "board_{0}";

        public const string RoundScene_Item_TextWin_Id = "text_win";

        public const string RoundScene_Item_TextWinDim_Id = "text_win_dim";

        public const string RoundScene_Item_Instruments_Id = "instruments";
        /// <summary>
        /// Instrument states are formatted the same way, so an argument of 2 gives instrum_2.
        /// </summary>
        public const string RoundScene_Item_Instruments_Instrum_State_Pattern = "instrum_{0}";

        public const string RoundScene_Items_Id_Pattern = "item_{0}";
        public const int RoundScene_Items_Count = 5;
        public const string RoundScene_Item_Win_State = "win";
        public const string RoundScene_Item_DimLose_State = "dim_lose";
        public const string RoundScene_Item_Up_State = "up";
        public const string RoundScene_Item_DimWin_State = "dim_win";
        public const string RoundScene_Item_Lose_State = "lose";

        /// <summary>
        /// Four musician objects, the same count as the round sounds, each taking one of the four
        /// states below.
        /// </summary>
        public const string RoundScene_Musicians_Id_Pattern = "musician_{0}";
        public const int RoundScene_Musicians_Count = 4;
        public const string RoundScene_Musician_Default_State = "default";
        public const string RoundScene_Musician_Active_State = "active";
        public const string RoundScene_Musician_Inactive_State = "inactive";
        public const string RoundScene_Musician_DimmedActive_State = "dimmed_active";

        /// <summary>
        /// FinishPopup uses these same literals for the win scene's path and its formula text,
        /// total win text, back-to-game and share objects.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";

        /// <summary>
        /// A single sounds object with separate states for small and big wins, plus an off state.
        /// </summary>
        public const string WinScene_Sounds_Id = "sounds";
        public const string WinScene_Sounds_SmallWin_State = "small_win";
        public const string WinScene_Sounds_Off_State = "off";
        public const string WinScene_Sounds_BigWin_State = "big_win";

        public const string WinScene_Share_Id = "share";

        public const string WinScene_BackToGame_Id = "back_to_game";

        public const string WinScene_TotalWinText_Id = "total_win_text";

        public const string WinScene_Pages_FormulaText_Id = "formula_text";

        /// <summary>
        /// The four page states combine a small or big win with either a multi or a default
        /// variant.
        /// </summary>
        public const string WinScene_Pages_Id = "pages";
        public const string WinScene_Pages_SmallWinMulti_State = "small_win_multi";
        public const string WinScene_Pages_SmallWinDefault_State = "small_win_default";
        public const string WinScene_Pages_BigWin_State = "big_win";
        public const string WinScene_Pages_BigWinMulti_State = "big_win_multi";
    }
}
