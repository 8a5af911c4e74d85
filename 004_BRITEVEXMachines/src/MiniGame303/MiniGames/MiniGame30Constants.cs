/*
 * Names the scene files, object ids, state names and child counts for four scenes: intro, round1,
 * round2 and win. Each name is built as Scene_Object_Child_Kind, following the nesting of objects
 * inside the scene file. Ids ending in Pattern are format strings that take an index, and a
 * matching Count constant gives how many such children exist.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame30
{
    /// <summary>
    /// Every member is const, so its value is copied into each caller at compile time; assemblies
    /// that reference a changed value must be rebuilt to see it.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Ids prefixed So_ are looked up under the "so" object, not at the scene root.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_SoId = "so";
        public const string IntroScene_So_BgSoundId = "bg_sound";
        public const string IntroScene_So_StartId = "start";
        /// <summary>
        /// Many state strings such as "default" and "play" repeat across scenes, but each constant
        /// belongs to one object, so change only the one whose object changed.
        /// </summary>
        public const string IntroScene_So_DefaultState = "default";
        public const string IntroScene_So_FadeOutState = "fade_out";
        public const string IntroScene_So_BgSound_PlayState = "play";
        public const string IntroScene_So_BgSound_OffState = "off";
        
        
        public const string Round1Scene_Path = "bonus/round1/scene.object";
        public const string Round1Scene_ItemSoundId = "item_sound";
        public const string Round1Scene_BgSoundId = "bg_sound";
        public const string Round1Scene_ItemsId = "Items";
        public const string Round1Scene_ItemSound_DefaultState = "default";
        public const string Round1Scene_ItemSound_PlayState = "play";
        public const string Round1Scene_BgSound_DefaultState = "default";
        public const string Round1Scene_BgSound_PlayState = "play";
        /// <summary>
        /// Formatted with an item index to get each item id; Round1Scene_Items_Items_Count gives
        /// how many items there are.
        /// </summary>
        public const string Round1Scene_Items_Items_Pattern = "item_{0}";
        public const int Round1Scene_Items_Items_Count = 3;
        public const string Round1Scene_Items_Items_WinState = "win";
        public const string Round1Scene_Items_Items_UpState = "up";
        public const string Round1Scene_Items_Items_DimState = "dim";
        /// <summary>
        /// The picks pattern sits under each item and has its own count.
        /// </summary>
        public const string Round1Scene_Items_Items_Pickss_Pattern = "picks{0}";
        public const int Round1Scene_Items_Items_Pickss_Count = 2;
        
        
        public const string Round2Scene_Path = "bonus/round2/scene.object";
        public const string Round2Scene_UIId = "UI";
        public const string Round2Scene_ItemSoundId = "item_sound";
        public const string Round2Scene_BgSoundId = "bg_sound";
        public const string Round2Scene_MonkeyId = "monkey";
        public const string Round2Scene_ItemsId = "items";
        /// <summary>
        /// The picks, total_win and genie ids are looked up under the UI object, and fingers under
        /// genie.
        /// </summary>
        public const string Round2Scene_UI_PicksId = "picks";
        public const string Round2Scene_UI_TotalWinId = "total_win";
        public const string Round2Scene_UI_GenieId = "genie";
        public const string Round2Scene_UI_Genie_FingersId = "fingers";
        /// <summary>
        /// Unlike the other patterns, this one formats a state name on fingers, not a child id.
        /// </summary>
        public const string Round2Scene_UI_Genie_Fingers_PicksStatePattern = "Picks_{0}";
        public const string Round2Scene_ItemSound_DefaultState = "default";
        public const string Round2Scene_ItemSound_PlayState = "play";
        public const string Round2Scene_ItemSound_StopState = "stop";
        public const string Round2Scene_BgSound_DefaultState = "default";
        public const string Round2Scene_BgSound_OffState = "off";
        /// <summary>
        /// States for the monkey object: mid plus moves between left, mid and right.
        /// </summary>
        public const string Round2Scene_Monkey_LeftMidState = "left_mid";
        public const string Round2Scene_Monkey_MidRightState = "mid_right";
        public const string Round2Scene_Monkey_MidLeftState = "mid_left";
        public const string Round2Scene_Monkey_MidState = "mid";
        public const string Round2Scene_Monkey_RightMidState = "right_mid";
        public const string Round2Scene_Items_BorderRightId = "border_right";
        public const string Round2Scene_Items_BorderLeftId = "border_left";
        public const string Round2Scene_Items_FinishRightId = "finish_right";
        public const string Round2Scene_Items_StartRightId = "start_right";
        public const string Round2Scene_Items_FinishLeftId = "finish_left";
        public const string Round2Scene_Items_StartLeftId = "start_left";
        /// <summary>
        /// Gem ids nest as gem_{index} / scale / gem_button / type, matching the order of these
        /// constants.
        /// </summary>
        public const string Round2Scene_Items_Gems_Pattern = "gem_{0}";
        public const int Round2Scene_Items_Gems_Count = 3;
        public const string Round2Scene_Items_Gems_ScaleId = "scale";
        public const string Round2Scene_Items_Gems_Scale_GemButtonId = "gem_button";
        public const string Round2Scene_Items_Gems_Scale_GemButton_TypeId = "type";
        public const string Round2Scene_Items_Gems_Scale_GemButton_ResetState = "reset";
        public const string Round2Scene_Items_Gems_Scale_GemButton_WinState = "win";
        public const string Round2Scene_Items_Gems_Scale_GemButton_UpState = "up";
        public const string Round2Scene_Items_Gems_Scale_GemButton_Pointss_Pattern = "points{0}";
        public const int Round2Scene_Items_Gems_Scale_GemButton_Pointss_Count = 2;
        /// <summary>
        /// A state pattern on the type object, formatted with a gem type value.
        /// </summary>
        public const string Round2Scene_Items_Gems_Scale_GemButton_Type_GemtypeStatePattern = "gemtype_{0}";
        /// <summary>
        /// A cloud pattern at the scene root, with its own count.
        /// </summary>
        public const string Round2Scene_Cloudss_Pattern = "clouds{0}";
        public const int Round2Scene_Cloudss_Count = 2;
        
        
        /// <summary>
        /// Win scene: the sound, the back_to_game button with its up and dis states, share, and the
        /// two text targets.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BgSoundId = "bg_sound";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_BgSound_PlayState = "play";
        public const string WinScene_BgSound_OffState = "off";
        public const string WinScene_BackToGame_UpState = "up";
        public const string WinScene_BackToGame_DisState = "dis";
    }
}
