/*
 * Holds the scene paths, object ids, state names, id patterns and item counts that the intro,
 * round and win scenes look up by string. It also holds two text formats for multiplier and
 * formula text. Each id is paired with the states that object accepts, so a misspelt value here
 * only surfaces when the scene lookup or state change runs. Patterns ending in {0} are meant for
 * string.Format with an index or number, and the matching Count constant gives how many indexed
 * objects the scene holds.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame337
{
    /// <summary>
    /// Only const members, so every value is compiled into the code that reads it, and callers must
    /// be rebuilt after a change.
    /// </summary>
    public class Constants
    {
        //IntroSceneParams
        public const string IntroScene_Path = "bonus/intro/scene.object";

        /// <summary>
        /// Sound objects take a play state and an off state; the same strings reappear for every
        /// sound and in the shared SoundOffState and SoundPlayState below.
        /// </summary>
        public const string IntroScene_SoundWelcome_Id = "sound_welcome";
        public const string IntroScene_SoundWelcome_Play_State = "play";
        public const string IntroScene_SoundWelcome_Off_State = "off";

        public const string IntroScene_SoundBg_Id = "sound_bg";
        public const string IntroScene_SoundBg_Play_State = "play";
        public const string IntroScene_SoundBg_Off_State = "off";

        /// <summary>
        /// Timer objects switch between a default state and a timer state; the state name happens
        /// to equal the id.
        /// </summary>
        public const string IntroScene_Timer_Id = "timer";
        public const string IntroScene_Timer_Default_State = "default";
        public const string IntroScene_Timer_Timer_State = "timer";

        /// <summary>
        /// Glow object that toggles between resting and playing states.
        /// </summary>
        public const string IntroScene_Glow_Id = "glow";
        public const string IntroScene_Glow_Default_State = "default";
        public const string IntroScene_Glow_Play_State = "play";

        /// <summary>
        /// Text children looked up inside each intro item rather than on the scene root.
        /// </summary>
        public const string IntroScene_Item_TxtDim_Id = "txt_dim";
        public const string IntroScene_Item_TxtWin_Id = "txt_win";

        /// <summary>
        /// Intro items are addressed by index; for example string.Format with 2 gives "item_2", and
        /// IntroScene_Items_Count bounds how many there are.
        /// </summary>
        public const string IntroScene_Items_Id_Pattern = "item_{0}";
        public const int IntroScene_Items_Count = 5;

        /// <summary>
        /// States applied to an intro item: win, up or dim.
        /// </summary>
        public const string IntroScene_Item_Win_State = "win";
        public const string IntroScene_Item_Up_State = "up";
        public const string IntroScene_Item_Dim_State = "dim";

        //RoundScene
        public const string Round0Scene_Path = "bonus/round0/scene.object";
        
        /// <summary>
        /// The round scene's judge timer uses the same default/timer pair as the intro timer.
        /// </summary>
        public const string Round0Scene_JudgeTimer_Id = "judge_timer";
        public const string Round0Scene_JudgeTimer_Default_State = "default";
        public const string Round0Scene_JudgeTimer_Timer_State = "timer";
        
        /// <summary>
        /// The round scene's sound ids differ only in suffix; several share "sound_bg"-style names
        /// with other scenes, which works because each lookup runs against its own scene path.
        /// </summary>
        public const string Round0Scene_Sounds_SoundBiglose_Id = "sound_Biglose";
        public const string Round0Scene_Sounds_SoundBiglose_Play_State = "play";
        public const string Round0Scene_Sounds_SoundBiglose_Off_State = "off";
        
        public const string Round0Scene_Sounds_SoundBigwin_Id = "sound_Bigwin";
        public const string Round0Scene_Sounds_SoundBigwin_Play_State = "play";
        public const string Round0Scene_Sounds_SoundBigwin_Off_State = "off";
        
        public const string Round0Scene_Sounds_SoundPick_Id = "sound_pick";
        public const string Round0Scene_Sounds_SoundPick_Play_State = "play";
        public const string Round0Scene_Sounds_SoundPick_Off_State = "off";
        
        public const string Round0Scene_Sounds_SoundWaypoint_Id = "sound_waypoint";
        public const string Round0Scene_Sounds_SoundWaypoint_Play_State = "play";
        public const string Round0Scene_Sounds_SoundWaypoint_Off_State = "off";
        
        public const string Round0Scene_Sounds_SoundClick_Id = "sound_click";
        public const string Round0Scene_Sounds_SoundClick_Play_State = "play";
        public const string Round0Scene_Sounds_SoundClick_Off_State = "off";
        
        public const string Round0Scene_Sounds_SoundWin_Id = "sound_win";
        public const string Round0Scene_Sounds_SoundWin_Play_State = "play";
        public const string Round0Scene_Sounds_SoundWin_Off_State = "off";
        
        public const string Round0Scene_Sounds_SoundLose_Id = "sound_lose";
        public const string Round0Scene_Sounds_SoundLose_Play_State = "play";
        public const string Round0Scene_Sounds_SoundLose_Off_State = "off";
        
        /// <summary>
        /// The jump sound has no play state; it is started through a per-dog state built from the
        /// pattern below.
        /// </summary>
        public const string Round0Scene_Sounds_SoundJump_Id = "sound_jump";
        public const string Round0Scene_Sounds_SoundJump_Off_State = "off";
        /// <summary>
        /// For example, string.Format with 3 gives the state "dog_3".
        /// </summary>
        public const string Round0Scene_Sounds_SoundJump_Dog_State_Pattern = "dog_{0}";
        
        public const string Round0Scene_Sounds_SoundBg_Id = "sound_bg";
        public const string Round0Scene_Sounds_SoundBg_Play_State = "play";
        public const string Round0Scene_Sounds_SoundBg_Off_State = "off";
        
        /// <summary>
        /// Parent container id for the round sounds above.
        /// </summary>
        public const string Round0Scene_Sounds_Id = "sounds";
        
        /// <summary>
        /// Confetti switches between default, win and lose.
        /// </summary>
        public const string Round0Scene_Confetti_Id = "confetti";
        public const string Round0Scene_Confetti_Default_State = "default";
        public const string Round0Scene_Confetti_Win_State = "win";
        public const string Round0Scene_Confetti_Lose_State = "lose";
        
        public const string Round0Scene_Judges_Item_TxtWin_Id = "txt_win";

        /// <summary>
        /// Judge items use the same "item_{0}" pattern as the intro, so both scenes index their
        /// items the same way, up to Round0Scene_Items_Count.
        /// </summary>
        public const string Round0Scene_Judges_Items_Id_Pattern = "item_{0}";
        public const int Round0Scene_Items_Count = 5;

        /// <summary>
        /// Judge item states combine a static, dim or lose/win flavour with an up or down
        /// direction; the exact names must match the scene's animation states.
        /// </summary>
        public const string Round0Scene_Judges_Item_DimLoseDown_State = "dim_lose_down";
        public const string Round0Scene_Judges_Item_DimWinUp_State = "dim_win_up";
        public const string Round0Scene_Judges_Item_LoseUp_State = "lose_up";
        public const string Round0Scene_Judges_Item_StaticWin_State = "static_win";
        public const string Round0Scene_Judges_Item_DimWinDown_State = "dim_win_down";
        public const string Round0Scene_Judges_Item_StaticDimLose_State = "static_dim_lose";
        public const string Round0Scene_Judges_Item_StaticLose_State = "static_lose";
        public const string Round0Scene_Judges_Item_WinDown_State = "win_down";
        public const string Round0Scene_Judges_Item_Up_State = "up";
        public const string Round0Scene_Judges_Item_StaticDimWin_State = "static_dim_win";
        public const string Round0Scene_Judges_Item_DimLoseUp_State = "dim_lose_up";
        public const string Round0Scene_Judges_Item_WinUp_State = "win_up";
        public const string Round0Scene_Judges_Item_LoseDown_State = "lose_down";
        
        /// <summary>
        /// Parent container id for the judge items.
        /// </summary>
        public const string Round0Scene_Judges_Id = "judges";
        
        /// <summary>
        /// Popup text child that shows the multiplier, presumably filled via MultiplierPattern.
        /// </summary>
        public const string Round0Scene_Popup_TxtMultiplier_Id = "txt_multiplier";
        public const string Round0Scene_Popup_Id = "popup";
        
        public const string Round0Scene_Popup_Default_State = "default";
        /// <summary>
        /// The popup's active state carries an index; for example string.Format with 1 gives
        /// "active_1", while "default" hides it.
        /// </summary>
        public const string Round0Scene_Popup_Active_State_Pattern = "active_{0}";
        
        public const string Round0Scene_TxtBigwin_Id = "txt_Bigwin";

        
        /// <summary>
        /// Breed objects are indexed from the pattern, bounded by Round0Scene_Breeds_Count.
        /// </summary>
        public const string Round0Scene_Breed_Breeds_Id_Pattern = "breed_{0}";
        public const int Round0Scene_Breeds_Count = 5;
        
        /// <summary>
        /// Breed states are mostly patterns: for example, with 4 these give "static_4", "up_4",
        /// "sit_4" and "jump_4"; only hide and default are fixed.
        /// </summary>
        public const string Round0Scene_Breed_Breed_Static_State_Pattern = "static_{0}";
        public const string Round0Scene_Breed_Breed_Up_State_Pattern = "up_{0}";
        public const string Round0Scene_Breed_Breed_Sit_State_Pattern = "sit_{0}";
        public const string Round0Scene_Breed_Breed_Hide_State = "hide";
        public const string Round0Scene_Breed_Breed_Jump_State_Pattern = "jump_{0}";
        public const string Round0Scene_Breed_Breed_Default_State = "default";
        
        /// <summary>
        /// Parent container id for the breed objects.
        /// </summary>
        public const string Round0Scene_Breed_Id = "breed";
        
        /// <summary>
        /// Text child inside each waypoint.
        /// </summary>
        public const string Round0Scene_Waypoints_Waypoint_TxtPoint_Id  = "txt_point";
        
        /// <summary>
        /// Waypoints are indexed from this pattern; Round0Scene_Waypoints_Count sets how many there
        /// are.
        /// </summary>
        public const string Round0Scene_Waypoints_Waypoints_Id_Pattern  = "waypoint_{0}";
        public const int Round0Scene_Waypoints_Count = 17;
        
        /// <summary>
        /// A waypoint moves between default, active and fade_out.
        /// </summary>
        public const string Round0Scene_Waypoints_Waypoint_Default_State  = "default";
        public const string Round0Scene_Waypoints_Waypoint_Active_State  = "active";
        public const string Round0Scene_Waypoints_Waypoint_FadeOut_State  = "fade_out";
        
        /// <summary>
        /// Parent container id for the waypoints.
        /// </summary>
        public const string Round0Scene_Waypoints_Id = "waypoints";
                
        //WinSceneParams
        public const string WinScene_Path = "bonus/win/scene.object";
        
        /// <summary>
        /// Win scene background sound, using the same play/off pair.
        /// </summary>
        public const string WinScene_SoundBg_Id = "sound_bg";
        public const string WinScene_SoundBg_Play_State = "play";
        public const string WinScene_SoundBg_Off_State = "off";
        
        /// <summary>
        /// Button that leaves the win scene.
        /// </summary>
        public const string WinScene_BtnBackToGame_Id = "btn_backToGame";
        
        /// <summary>
        /// Text and checkbox children found under the win scene's pages object.
        /// </summary>
        public const string WinScene_Pages_TxtTotalWin_Id = "txt_totalWin";
        public const string WinScene_Pages_TxtFormulaText_Id = "txt_formulaText";
        public const string WinScene_Pages_CkxShare_Id = "ckx_share";
        
        /// <summary>
        /// The small-win and big-win dog groups each pick a dog through a "dog_{0}" state, for
        /// example "dog_2".
        /// </summary>
        public const string WinScene_Pages_DogsSmallWin_Id = "dogs_small_win";
        public const string WinScene_Pages_DogsSmallWin_Dog_State_Pattern = "dog_{0}";
        
        public const string WinScene_Pages_DogsBigWin_Id = "dogs_big_win";
        public const string WinScene_Pages_DogsBigWin_Dog_State_Pattern = "dog_{0}";
        
        public const string WinScene_Pages_Id = "pages";
        
        /// <summary>
        /// The pages object switches between the small-win and big-win layouts.
        /// </summary>
        public const string WinScene_Pages_SmallWin_State = "small_win";
        public const string WinScene_Pages_BigWin_State = "big_win";
        
        /// <summary>
        /// Generic sound states, identical to the per-sound play/off constants above.
        /// </summary>
        public const string SoundOffState = "off";
        public const string SoundPlayState = "play";

        /// <summary>
        /// string.Format with 5 gives "X5".
        /// </summary>
        public const string MultiplierPattern = "X{0}";
        /// <summary>
        /// Takes four arguments in order; for example 10, 2, 3 and 60 give "10 x 2 x 3 = 60".
        /// </summary>
        public const string FormulaTextMultiplied = "{0} x {1} x {2} = {3}";
    }
}
