/*
 * Names MiniGame19's scene paths, child object ids and animation states, plus the counts used to
 * build indexed names. Groups are prefixed by scene: intro, a panel, five round scenes numbered 0
 * to 4, and a win scene. The values must match the names inside the scene files they address. Each
 * *_Pattern entry has a {0} placeholder for an index, and the matching *_Count gives how many such
 * objects there are.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame19 {
    /// <summary>
    /// Every member is const, so its value is copied into each calling assembly at build time, and
    /// those callers must be rebuilt to see a change.
    /// </summary>
    public class Constants {
        /// <summary>
        /// This is the same path string that StartPopup loads.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";

        public const string PanelScene_Path = "bonus/panel/scene.object";
        public const string PanelScene_TotalwinId = "totalwin";
        public const string PanelScene_InstructionsId = "instructions";
        /// <summary>
        /// The panel's placeholder id is kept separate from its text ids totalwin and instructions.
        /// </summary>
        public const string PanelScene_ScenePlaceholderId = "scene_placeholder";

        /// <summary>
        /// An index fills the placeholder, so index 2 gives photo_2; the count is 5, which equals
        /// the number of round scenes.
        /// </summary>
        public const string PanelScene_Photos_Pattern = "photo_{0}";
        public const int PanelScene_Photos_Count = 5;

        /// <summary>
        /// The photos switch only between default and show.
        /// </summary>
        public const string PanelScene_Photos_DefaultState = "default";
        public const string PanelScene_Photos_ShowState = "show";

        /// <summary>
        /// A round number gives names such as round_3 for the instructions object's state.
        /// </summary>
        public const string PanelScene_Instructions_RoundStatePattern = "round_{0}";

        /// <summary>
        /// Round 0 has take_photo, sound_bg and sound_item objects, each with its own state set,
        /// plus indexed items.
        /// </summary>
        public const string Round0Scene_Path = "bonus/round0/scene.object";
        public const string Round0Scene_TakePhotoId = "take_photo";
        public const string Round0Scene_SoundBgId = "sound_bg";
        public const string Round0Scene_SoundItemId = "sound_item";

        public const string Round0Scene_TakePhoto_DefaultState = "default";
        public const string Round0Scene_TakePhoto_ShowState = "show";

        public const string Round0Scene_SoundBg_DefaultState = "default";
        public const string Round0Scene_SoundBg_StopState = "stop";

        public const string Round0Scene_SoundItem_DefaultState = "default";
        public const string Round0Scene_SoundItem_WinState = "win";
        public const string Round0Scene_SoundItem_LoseState = "lose";

        /// <summary>
        /// Unlike the photo pattern this has no underscore, so index 1 gives item1.
        /// </summary>
        public const string Round0Scene_Items_Pattern = "item{0}";
        public const int Round0Scene_Items_Count = 4;

        /// <summary>
        /// An item can take five states: win, dim_lose, up, dim_win and lose.
        /// </summary>
        public const string Round0Scene_Items_WinState = "win";
        public const string Round0Scene_Items_DimLoseState = "dim_lose";
        public const string Round0Scene_Items_UpState = "up";
        public const string Round0Scene_Items_DimWinState = "dim_win";
        public const string Round0Scene_Items_LoseState = "lose";
        /// <summary>
        /// Results use the same index style as items, giving result0 and result1 for the count of
        /// 2.
        /// </summary>
        public const string Round0Scene_Items_Results_Pattern = "result{0}";
        public const int Round0Scene_Items_Results_Count = 2;

        /// <summary>
        /// Round 1 has no indexed results; it adds a squirrel object and uses a single result id
        /// inside each item.
        /// </summary>
        public const string Round1Scene_Path = "bonus/round1/scene.object";
        public const string Round1Scene_SoundBgId = "sound_bg";
        public const string Round1Scene_SoundItemId = "sound_item";
        public const string Round1Scene_TakePhotoId = "take_photo";
        public const string Round1Scene_SquirrelId = "squirrel";

        public const string Round1Scene_SoundBg_DefaultState = "default";
        public const string Round1Scene_SoundBg_StopState = "stop";

        public const string Round1Scene_SoundItem_DefaultState = "default";
        public const string Round1Scene_SoundItem_WinState = "win";
        public const string Round1Scene_SoundItem_LoseState = "lose";

        public const string Round1Scene_TakePhoto_DefaultState = "default";
        public const string Round1Scene_TakePhoto_ShowState = "show";

        /// <summary>
        /// The squirrel has its own result child, a default state, a fly_lose state and indexed fly
        /// states.
        /// </summary>
        public const string Round1Scene_Squirrel_ResultId = "result";
        public const string Round1Scene_Squirrel_DefaultState = "default";
        public const string Round1Scene_Squirrel_FlyLoseState = "fly_lose";
        /// <summary>
        /// An index gives names such as fly2.
        /// </summary>
        public const string Round1Scene_Squirrel_FlyStatePattern = "fly{0}";

        public const string Round1Scene_Items_Pattern = "item{0}";
        public const int Round1Scene_Items_Count = 4;

        /// <summary>
        /// Each round 1 item holds one child named result instead of result0 and result1.
        /// </summary>
        public const string Round1Scene_Items_ResultId = "result";

        public const string Round1Scene_Items_WinState = "win";
        public const string Round1Scene_Items_DimLoseState = "dim_lose";
        public const string Round1Scene_Items_UpState = "up";
        public const string Round1Scene_Items_DimWinState = "dim_win";
        public const string Round1Scene_Items_LoseState = "lose";

        /// <summary>
        /// Round 2 follows round 0's layout but has five items.
        /// </summary>
        public const string Round2Scene_Path = "bonus/round2/scene.object";
        public const string Round2Scene_SoundBgId = "sound_bg";
        public const string Round2Scene_SoundItemId = "sound_item";
        public const string Round2Scene_TakePhotoId = "take_photo";

        public const string Round2Scene_SoundBg_DefaultState = "default";
        public const string Round2Scene_SoundBg_StopState = "stop";

        public const string Round2Scene_SoundItem_DefaultState = "default";
        public const string Round2Scene_SoundItem_WinState = "win";
        public const string Round2Scene_SoundItem_LoseState = "lose";

        public const string Round2Scene_TakePhoto_DefaultState = "default";
        public const string Round2Scene_TakePhoto_ShowState = "show";

        public const string Round2Scene_Items_Pattern = "item{0}";
        /// <summary>
        /// With a count of 5, items run through five indexed names, such as item0 to item4 if
        /// indices start at 0.
        /// </summary>
        public const int Round2Scene_Items_Count = 5;

        public const string Round2Scene_Items_WinState = "win";
        public const string Round2Scene_Items_DimLoseState = "dim_lose";
        public const string Round2Scene_Items_UpState = "up";
        public const string Round2Scene_Items_DimWinState = "dim_win";
        public const string Round2Scene_Items_LoseState = "lose";
        public const string Round2Scene_Items_Results_Pattern = "result{0}";
        public const int Round2Scene_Items_Results_Count = 2;

        /// <summary>
        /// Round 3 repeats round 2's layout, also with five items.
        /// </summary>
        public const string Round3Scene_Path = "bonus/round3/scene.object";
        public const string Round3Scene_SoundBgId = "sound_bg";
        public const string Round3Scene_SoundItemId = "sound_item";
        public const string Round3Scene_TakePhotoId = "take_photo";

        public const string Round3Scene_SoundBg_DefaultState = "default";
        public const string Round3Scene_SoundBg_StopState = "stop";

        public const string Round3Scene_SoundItem_DefaultState = "default";
        public const string Round3Scene_SoundItem_WinState = "win";
        public const string Round3Scene_SoundItem_LoseState = "lose";

        public const string Round3Scene_TakePhoto_DefaultState = "default";
        public const string Round3Scene_TakePhoto_ShowState = "show";

        public const string Round3Scene_Items_Pattern = "item{0}";
        public const int Round3Scene_Items_Count = 5;

        public const string Round3Scene_Items_WinState = "win";
        public const string Round3Scene_Items_DimLoseState = "dim_lose";
        public const string Round3Scene_Items_UpState = "up";
        public const string Round3Scene_Items_DimWinState = "dim_win";
        public const string Round3Scene_Items_LoseState = "lose";
        public const string Round3Scene_Items_Results_Pattern = "result{0}";
        public const int Round3Scene_Items_Results_Count = 2;

        /// <summary>
        /// Round 4 uses the same layout with the largest item count.
        /// </summary>
        public const string Round4Scene_Path = "bonus/round4/scene.object";
        public const string Round4Scene_SoundBgId = "sound_bg";
        public const string Round4Scene_SoundItemId = "sound_item";
        public const string Round4Scene_TakePhotoId = "take_photo";

        public const string Round4Scene_SoundBg_DefaultState = "default";
        public const string Round4Scene_SoundBg_StopState = "stop";

        public const string Round4Scene_SoundItem_DefaultState = "default";
        public const string Round4Scene_SoundItem_WinState = "win";
        public const string Round4Scene_SoundItem_LoseState = "lose";

        public const string Round4Scene_TakePhoto_DefaultState = "default";
        public const string Round4Scene_TakePhoto_ShowState = "show";

        public const string Round4Scene_Items_Pattern = "item{0}";
        /// <summary>
        /// Six items here, against four in rounds 0 and 1 and five in rounds 2 and 3.
        /// </summary>
        public const int Round4Scene_Items_Count = 6;

        public const string Round4Scene_Items_WinState = "win";
        public const string Round4Scene_Items_DimLoseState = "dim_lose";
        public const string Round4Scene_Items_UpState = "up";
        public const string Round4Scene_Items_DimWinState = "dim_win";
        public const string Round4Scene_Items_LoseState = "lose";
        public const string Round4Scene_Items_Results_Pattern = "result{0}";
        public const int Round4Scene_Items_Results_Count = 2;

        /// <summary>
        /// This is the same path string that FinishPopup loads, and the two button ids below match
        /// the ones it passes to its handler.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
        /// <summary>
        /// Here the pages object switches between win and lose, and its text ids carry no big or
        /// small suffix.
        /// </summary>
        public const string WinScene_PagesId = "pages";

        /// <summary>
        /// These ids name the formula and total-win texts inside the pages object.
        /// </summary>
        public const string WinScene_Pages_FormulaTextId = "formula_text";
        public const string WinScene_Pages_TotalWinTextId = "total_win_text";

        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_LoseState = "lose";
    }
}
