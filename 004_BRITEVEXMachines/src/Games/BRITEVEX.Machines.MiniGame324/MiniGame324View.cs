/*
 * Holds the string keys for three scene files: intro, round and win. Each name reads
 * Scene_Object_Kind. Path is a scene file, Id an object name, State a state name, Pattern a
 * string.Format template that takes one index, and Count the number of indexed objects a pattern
 * covers. The file runs no logic; it only gathers these names under one class so scene object and
 * state names are spelled in one place.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    /// <summary>
    /// Every member is a compile-time const, so its value is copied into code that uses it, and a
    /// change needs that code rebuilt.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Path of the intro scene file; the Id and State names that follow belong to objects
        /// inside it.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_SceneId = "scene";
        public const string IntroScene_Scene_StartId = "start";
        public const string IntroScene_Scene_DefaultState = "default";
        public const string IntroScene_Scene_MoveState = "move";
        /// <summary>
        /// These hold the same strings as the scene-level states but are separate constants for the
        /// start object, so either can change alone.
        /// </summary>
        public const string IntroScene_Scene_Start_DefaultState = "default";
        public const string IntroScene_Scene_Start_MoveState = "move";
        public const string IntroScene_Scene_Start_UpState = "up";

        /// <summary>
        /// Round scene keys: single objects first, then their states, then groups of indexed
        /// objects.
        /// </summary>
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_FlyingParticlesId = "flying_particles";
        public const string RoundScene_FireworkId = "firework";
        public const string RoundScene_ExplosionWithGoldId = "explosion_with_gold";
        public const string RoundScene_WAPSmallId = "WAP_small";
        public const string RoundScene_BigWinScoreId = "big_win_score";
        public const string RoundScene_WheelSoundId = "wheel_sound";
        public const string RoundScene_WheelVideoId = "wheel_video";
        public const string RoundScene_SirenVideoId = "siren_video";
        public const string RoundScene_FinishLineId = "finish_line";
        public const string RoundScene_WinSoundId = "win_sound";
        public const string RoundScene_BackgroundSoundId = "background_sound";
        public const string RoundScene_FlyingParticles_DefaultState = "default";
        public const string RoundScene_FlyingParticles_ShowState = "show";
        public const string RoundScene_Firework_HideState = "hide";
        public const string RoundScene_Firework_ShowState = "show";
        public const string RoundScene_ExplosionWithGold_HideState = "hide";
        public const string RoundScene_ExplosionWithGold_ShowState = "show";
        public const string RoundScene_WAPSmall_HideState = "hide";
        public const string RoundScene_WAPSmall_ShowState = "show";
        /// <summary>
        /// Template for big win score state names; formatting 2 gives "st_2".
        /// </summary>
        public const string RoundScene_BigWinScore_StStatePattern = "st_{0}";
        public const string RoundScene_BigWinScore_ScoreTxts_Pattern = "score_txt{0}";
        /// <summary>
        /// Number of score_txt objects inside big_win_score; with the pattern above, index 3 gives
        /// "score_txt3".
        /// </summary>
        public const int RoundScene_BigWinScore_ScoreTxts_Count = 6;
        public const string RoundScene_WheelSound_PlayState = "play";
        public const string RoundScene_WheelSound_OffState = "off";
        public const string RoundScene_WheelVideo_HideState = "hide";
        public const string RoundScene_WheelVideo_ShowState = "show";
        public const string RoundScene_SirenVideo_CycleState = "cycle";
        public const string RoundScene_SirenVideo_HideState = "hide";
        public const string RoundScene_SirenVideo_ShowState = "show";
        /// <summary>
        /// Item object names, so formatting 5 gives "item_5". Each item has a content child whose
        /// state name comes from content_{0}.
        /// </summary>
        public const string RoundScene_Items_Pattern = "item_{0}";
        public const int RoundScene_Items_Count = 18;
        public const string RoundScene_Items_ContentId = "content";
        public const string RoundScene_Items_WinState = "win";
        public const string RoundScene_Items_UpState = "up";
        public const string RoundScene_Items_DimState = "dim";
        public const string RoundScene_Items_Content_ContentStatePattern = "content_{0}";
        /// <summary>
        /// Car objects, each with column states built from an index, in a plain form and a wroom
        /// form.
        /// </summary>
        public const string RoundScene_Cars_Pattern = "car_{0}";
        public const int RoundScene_Cars_Count = 4;
        public const string RoundScene_Cars_ColumnWroomStatePattern = "column_wroom_{0}";
        public const string RoundScene_Cars_ColumnStatePattern = "column_{0}";
        /// <summary>
        /// Score objects, each holding two score_txt{0} texts; the pattern string equals the big
        /// win one but is kept as its own constant.
        /// </summary>
        public const string RoundScene_Scores_Pattern = "score_{0}";
        public const int RoundScene_Scores_Count = 4;
        public const string RoundScene_Scores_DefaultState = "default";
        public const string RoundScene_Scores_JumpState = "jump";
        public const string RoundScene_Scores_HideState = "hide";
        public const string RoundScene_Scores_BigWinState = "big_win";
        public const string RoundScene_Scores_WinState = "win";
        public const string RoundScene_Scores_ScoreTxts_Pattern = "score_txt{0}";
        public const int RoundScene_Scores_ScoreTxts_Count = 2;
        public const string RoundScene_FinishLine_HideState = "hide";
        public const string RoundScene_FinishLine_ShowState = "show";
        public const string RoundScene_WinSound_WinState = "win";
        public const string RoundScene_WinSound_OffState = "off";
        public const string RoundScene_WinSound_BigWinState = "big_win";
        public const string RoundScene_BackgroundSound_DefaultState = "default";
        /// <summary>
        /// The background sound sits in default or takes a numbered state such as "sound_1".
        /// </summary>
        public const string RoundScene_BackgroundSound_SoundStatePattern = "sound_{0}";

        /// <summary>
        /// Win scene keys: text objects for the formula and total win, plus back_to_game and share
        /// objects.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
    }
}
