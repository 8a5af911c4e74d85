/*
 * Holds the string keys the bonus game uses to find its assets: a scene path for each of three
 * scenes (intro popup, wheels round, win screen), ids of child objects inside each scene, and the
 * state names those objects or sounds can be switched to. Names follow a Scene_Object_State prefix
 * chain, so each state constant belongs to the object id named before it. Entries ending in
 * Pattern are composite format strings that take an index, and a Count constant sits beside most
 * of them. Nothing here holds logic; the values must match the names inside the scene assets.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame326
{
    public class Constants
    {
        #region Popup
        /// <summary>
        /// Path of the intro scene. StartPopup hard-codes this same string rather than reading it
        /// from here.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";
        public const string IntroScene_VoiceSoundId = "voice_sound";
        public const string IntroScene_BackgroundSoundId = "background_sound";

        /// <summary>
        /// The voice and background sounds of the intro share the state names "default" and "stop".
        /// </summary>
        public const string IntroScene_VoiceSound_DefaultState = "default";
        public const string IntroScene_VoiceSound_StopState = "stop";

        public const string IntroScene_BackgroundSound_DefaultState = "default";
        public const string IntroScene_BackgroundSound_StopState = "stop";
        #endregion

        #region Wheels
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_SpinSoundId = "spin_sound";
        public const string RoundScene_BigWinSoundId = "big_win_sound";
        public const string RoundScene_BgSoundId = "bg_sound";
        public const string RoundScene_ParticlesSoundId = "particles_sound";
        /// <summary>
        /// The spelling "miltiplier" is part of the key value, so it must match the object name in
        /// the scene asset exactly.
        /// </summary>
        public const string RoundScene_MiltiplierId = "miltiplier";
        public const string RoundScene_BigWinId = "big_win";
        public const string RoundScene_SpinButtonId = "spin_button";
        public const string RoundScene_BigLightId = "big_light";

        public const string RoundScene_InnerWheelId = "inner_wheel";
        public const string RoundScene_OuterWheelId = "outer_wheel";

        /// <summary>
        /// The spin sound has three states: "stop", "spin" and "empty".
        /// </summary>
        public const string RoundScene_SpinSound_StopState = "stop";
        public const string RoundScene_SpinSound_SpinState = "spin";
        public const string RoundScene_SpinSound_EmptyState = "empty";

        /// <summary>
        /// Takes one index argument. For example, string.Format with 2 yields "win2".
        /// </summary>
        public const string RoundScene_BigWinSound_WinStatePattern = "win{0}";
        public const string RoundScene_BigWinSound_EmptyState = "empty";

        public const string RoundScene_BgSound_SoundState = "sound";
        public const string RoundScene_BgSound_EmptyState = "empty";

        public const string RoundScene_ParticlesSound_SoundState = "sound";
        public const string RoundScene_ParticlesSound_EmptyState = "empty";

        public const string RoundScene_Miltiplier_DefaultState = "default";
        public const string RoundScene_Miltiplier_ShowState = "show";

        /// <summary>
        /// Takes two arguments, unlike the other patterns. Formatting with 1 and 3 yields
        /// "circle1_3".
        /// </summary>
        public const string RoundScene_Circles_Pattern = "circle{0}_{1}";
        /// <summary>
        /// Count that pairs by name with the circle pattern above.
        /// </summary>
        public const int RoundScene_Circles_Count = 3;
        /// <summary>
        /// Formatting with 0 yields "particles_0". The paired count is 4.
        /// </summary>
        public const string RoundScene_Particless_Pattern = "particles_{0}";
        public const int RoundScene_Particless_Count = 4;
        public const string RoundScene_Particless_HideState = "hide";
        public const string RoundScene_Particless_ShowState = "show";

        public const string RoundScene_BigWin_WinGirlsId = "win_girls";
        public const string RoundScene_BigWin_DefaultState = "default";
        public const string RoundScene_BigWin_ShowState = "show";

        /// <summary>
        /// Id of the text object inside the win_girls object. It has the same value as
        /// RoundScene_TotalWins_WinTxtId.
        /// </summary>
        public const string RoundScene_BigWin_WinGirls_WinTxtId = "win_txt";
        /// <summary>
        /// Formatting with 2 yields "girl2".
        /// </summary>
        public const string RoundScene_BigWin_WinGirls_GirlStatePattern = "girl{0}";

        /// <summary>
        /// Formatting with 1 yields "totalWin1". Each of these objects has its own win_txt child
        /// and its own win states.
        /// </summary>
        public const string RoundScene_TotalWins_Pattern = "totalWin{0}";
        public const int RoundScene_TotalWins_Count = 4;
        public const string RoundScene_TotalWins_WinTxtId = "win_txt";
        public const string RoundScene_TotalWins_DefaultState = "default";
        public const string RoundScene_TotalWins_WinStatePattern = "win{0}";
        /// <summary>
        /// A fixed blinking state that exists only for the first win level, next to the indexed
        /// win{0} states.
        /// </summary>
        public const string RoundScene_TotalWins_Win1BlinkState = "win1_blink";

        public const string RoundScene_Lines_Pattern = "line{0}";
        public const int RoundScene_Lines_Count = 4;
        public const string RoundScene_Lines_DefaultState = "default";
        public const string RoundScene_Lines_WinStatePattern = "win{0}";
        /// <summary>
        /// The lines reuse the same state naming as the total-win objects: "default", "win{0}" and
        /// "win1_blink".
        /// </summary>
        public const string RoundScene_Lines_Win1BlinkState = "win1_blink";

        /// <summary>
        /// "up" and "dis" are the spin button's two states.
        /// </summary>
        public const string RoundScene_SpinButton_UpState = "up";
        public const string RoundScene_SpinButton_DisState = "dis";

        public const string RoundScene_BigLight_DefaultState = "default";
        public const string RoundScene_BigLight_ShowState = "show";

        /// <summary>
        /// Formatting with 3 yields "anim3". These ids sit inside the inner wheel object.
        /// </summary>
        public const string RoundScene_InnerWheel_Anims_Pattern = "anim{0}";
        public const int RoundScene_InnerWheel_Anims_Count = 4;

        public const string RoundScene_InnerWheel_Anims_DefaultState = "default";
        public const string RoundScene_InnerWheel_Anims_ShowState = "show";

        public const string RoundScene_OuterWheel_DefaultState = "default";
        /// <summary>
        /// The outer wheel switches between "default" and "blur".
        /// </summary>
        public const string RoundScene_OuterWheel_BlurState = "blur";

        /// <summary>
        /// Note the underscore: formatting with 1 yields "animBig_1".
        /// </summary>
        public const string RoundScene_OuterWheel_AnimBigs_Pattern = "animBig_{0}";
        public const int RoundScene_OuterWheel_AnimBigs_Count = 4;

        public const string RoundScene_OuterWheel_AnimBigs_DefaultState = "default";
        public const string RoundScene_OuterWheel_AnimBigs_ShowState = "show";
        #endregion

        #region Finish
        /// <summary>
        /// Path of the finishing scene, which MiniGame opens as a popup through Rounds.FinishPopup.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_ShareId = "share";
        /// <summary>
        /// The win scene reuses the intro's sound ids and state values.
        /// </summary>
        public const string WinScene_VoiceSoundId = "voice_sound";
        public const string WinScene_BackgroundSoundId = "background_sound";

        public const string WinScene_VoiceSound_DefaultState = "default";
        public const string WinScene_VoiceSound_StopState = "stop";

        public const string WinScene_BackgroundSound_DefaultState = "default";
        public const string WinScene_BackgroundSound_StopState = "stop";
        #endregion
    }
}
