namespace BRITEVEX.Machines.MiniGames.MiniGame334
{
    /// <summary>
    /// Class that contain all constants names used by different MiniGame334* classes.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Indicate path to '[63.4] Intro' scene.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";

        /// <summary>
        /// Indicate unique name for 'btn_start' item collection item in '[63.4] Intro' scene.
        /// </summary>
        public const string IntroScene_BtnStart_Id = "btn_start";

        /// <summary>
        /// Indicate path to '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Path = "bonus/round0/scene.object";

        /// <summary>
        /// Indicate unique name for 'item_lose_effect' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_ItemLoseEffect_Id = "item_lose_effect";

        /// <summary>
        /// Indicate name of sound effect animation state for item collection item with id 'item_lose_effect' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemLoseEffect_Play_State = "play";

        /// <summary>
        /// Indicate name of sound effect animation state for item collection item with id 'item_lose_effect' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemLoseEffect_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'item_win_effect' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_ItemWinEffect_Id = "item_win_effect";

        /// <summary>
        /// Indicate name of sound effect animation state for item collection item with id 'item_win_effect' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemWinEffect_Play_State = "play";

        /// <summary>
        /// Indicate name of sound effect animation state for item collection item with id 'item_win_effect' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemWinEffect_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_bg' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundBg_Id = "sound_bg";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundBg_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundBg_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_pick_item' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundPickItem_Id = "sound_pick_item";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_pick_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundPickItem_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_pick_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundPickItem_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_pick_a_skull' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundPickASkull_Id = "sound_pick_a_skull";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_pick_a_skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundPickASkull_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_pick_a_skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundPickASkull_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_lose_item' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundLoseItem_Id = "sound_lose_item";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_lose_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundLoseItem_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_lose_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundLoseItem_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_skull_win' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundSkullWin_Id = "sound_skull_win";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_skull_win' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundSkullWin_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_skull_win' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundSkullWin_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_win_item' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundWinItem_Id = "sound_win_item";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_win_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundWinItem_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_win_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundWinItem_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_down_skull' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundDownSkull_Id = "sound_down_skull";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_down_skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundDownSkull_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_down_skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundDownSkull_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_down_item' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundDownItem_Id = "sound_down_item";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_down_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundDownItem_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_down_item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundDownItem_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'sound_stars' Sound item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SoundStars_Id = "sound_stars";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_stars' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundStars_Play_State = "play";

        /// <summary>
        /// Indicate name of sound animation state for sound item with id 'sound_stars' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SoundStars_Off_State = "off";

        /// <summary>
        /// Indicate pattern for unique item collection item name for item collection '[63.4] Round'-'fly_stars' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_FlyStars_FlyStars_Id_Pattern = "fly_star_{0}";

        /// <summary>
        /// Indicate how much item collection item in item collection '[63.4] Round'-'fly_stars' in scene '[63.4] Round' exist.
        /// </summary>
        public const int Round0Scene_FlyStars_Count = 4;

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'fly_stars'-'fly_star' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_FlyStars_FlyStar_Play_State = "play";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'fly_stars'-'fly_star' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_FlyStars_FlyStar_Off_State = "off";

        /// <summary>
        /// Indicate unique name for 'fly_stars' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_FlyStars_Id = "fly_stars";

        /// <summary>
        /// Indicate pattern for unique item collection item name for item collection '[63.4] Round'-'pin_center_items' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_PinCenters_PinCenterItems_PinCenterItems_Id_Pattern = "pin_center_item_{0}";

        /// <summary>
        /// Indicate how much item collection item in item collection '[63.4] Round'-'pin_center_items' in scene '[63.4] Round' exist.
        /// </summary>
        public const int Round0Scene_PinCenterItems_Count = 16;

        /// <summary>
        /// Indicate unique name for 'pin_center_items' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_PinCenters_PinCenterItems_Id = "pin_center_items";

        /// <summary>
        /// Indicate pattern for unique item collection item name for item collection '[63.4] Round'-'pin_center_skulls' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_PinCenters_PinCenterSkulls_PinCenterSkulls_Id_Pattern = "pin_center_skull_{0}";

        /// <summary>
        /// Indicate how much item collection item in item collection '[63.4] Round'-'pin_center_skulls' in scene '[63.4] Round' exist.
        /// </summary>
        public const int Round0Scene_PinCenterSkulls_Count = 4;

        /// <summary>
        /// Indicate unique name for 'pin_center_skulls' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_PinCenters_PinCenterSkulls_Id = "pin_center_skulls";

        /// <summary>
        /// Indicate unique name for 'pin_centers' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_PinCenters_Id = "pin_centers";

        /// <summary>
        /// Indicate unique name for 'txt_top_panel' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_TxtTopPanel_Id = "txt_top_panel";

        /// <summary>
        /// Indicate name of default animation state for text item with id 'txt_top_panel' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_TxtTopPanel_Default_State = "default";

        /// <summary>
        /// Indicate name of animation state for text item with id 'txt_top_panel' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_TxtTopPanel_PickSkullAnim_State = "pick_skull_anim";

        /// <summary>
        /// Indicate name of animation state for text item with id 'txt_top_panel' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_TxtTopPanel_PickItem_State = "pick_item";

        /// <summary>
        /// Indicate name of animation state for text item with id 'txt_top_panel' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_TxtTopPanel_PickSkull_State = "pick_skull";

        /// <summary>
        /// Indicate unique name for 'txt_total_win' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_TxtTotalWin_Id = "txt_total_win";

        /// <summary>
        /// Indicate unique name for 'txt_win' Text item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_TxtWin_Id = "txt_win";

        /// <summary>
        /// Indicate pattern for unique item collection item name for item collection '[63.4] Round'-'skulls' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skulls_Id_Pattern = "skull_{0}";

        /// <summary>
        /// Indicate how much item collection item in item collection '[63.4] Round'-'skulls' in scene '[63.4] Round' exist.
        /// </summary>
        public const int Round0Scene_Skulls_Count = 4;

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'skulls'-'skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_StaticWin_State = "static_win";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'skulls'-'skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_Win_State = "win";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'skulls'-'skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_Up_State = "up";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'skulls'-'skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_StaticSkull_State = "static_skull";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'skulls'-'skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_DimWin_State = "dim_win";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'skulls'-'skull' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Skulls_Skull_Dis_State = "dis";

        /// <summary>
        /// Indicate unique name for 'skulls' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Skulls_Id = "skulls";

        /// <summary>
        /// Indicate unique name for 'txt_win' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Items_Item_AnimHolder_TxtWin_Id = "txt_win";

        /// <summary>
        /// Indicate unique name for 'anim_holder' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Items_Item_AnimHolder_Id = "anim_holder";

        /// <summary>
        /// Indicate unique name for 'txt_win' Text item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Items_Item_TxtWin_Id = "txt_win";

        /// <summary>
        /// Indicate pattern for unique item collection item name for item collection '[63.4] Round'-'items' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Items_Id_Pattern = "item_{0}";

        /// <summary>
        /// Indicate how much item collection item in item collection '[63.4] Round'-'items' in scene '[63.4] Round' exist.
        /// </summary>
        public const int Round0Scene_Items_Count = 16;

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_PickASkull_State = "pick_a_skull";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_StaticWin_State = "static_win";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_StartAnim_State = "start_anim";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_StaticPickASkull_State = "static_pick_a_skull";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_Win_State = "win";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_Up_State = "up";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_AnimWin_State = "anim_win";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_DimPickASkull_State = "dim_pick_a_skull";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_Lose_State = "lose";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_DimLose_State = "dim_lose";

        /// <summary>
        /// Indicate name of animation state for item collection item '[63.4] Round'-'items'-'item' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Item_DimWin_State = "dim_win";

        /// <summary>
        /// Indicate unique name for 'items' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_Items_Id = "items";

        /// <summary>
        /// Indicate name of default animation state for item collection item with id 'items' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Default_State = "default";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'items' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Shadow_State = "shadow";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'items' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_Items_Lighten_State = "lighten";

        /// <summary>
        /// Indicate unique name for 'items_bg' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_ItemsBg_Id = "items_bg";

        /// <summary>
        /// Indicate name of default animation state for item collection item with id 'items_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemsBg_Default_State = "default";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'items_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemsBg_ShadowStatic_State = "shadow_static";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'items_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemsBg_Shadow_State = "shadow";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'items_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemsBg_LightenStatic_State = "lighten_static";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'items_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_ItemsBg_Lighten_State = "lighten";

        /// <summary>
        /// Indicate unique name for 'skulls_bg' item collection item in '[63.4] Round' scene.
        /// </summary>
        public const string Round0Scene_SkullsBg_Id = "skulls_bg";

        /// <summary>
        /// Indicate name of default animation state for item collection item with id 'skulls_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SkullsBg_Default_State = "default";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'skulls_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SkullsBg_ShadowStatic_State = "shadow_static";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'skulls_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SkullsBg_Shadow_State = "shadow";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'skulls_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SkullsBg_LightenStatic_State = "lighten_static";

        /// <summary>
        /// Indicate name of animation state for item collection item with id 'skulls_bg' in scene '[63.4] Round'.
        /// </summary>
        public const string Round0Scene_SkullsBg_Lighten_State = "lighten";

        /// <summary>
        /// Indicate path to '[63.4] Win' scene.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";

        /// <summary>
        /// Indicate unique name for 'ckx_share' item collection item in '[63.4] Win' scene.
        /// </summary>
        public const string WinScene_CkxShare_Id = "ckx_share";

        /// <summary>
        /// Indicate unique name for 'btn_backToGame' item collection item in '[63.4] Win' scene.
        /// </summary>
        public const string WinScene_BtnBackToGame_Id = "btn_backToGame";

        /// <summary>
        /// Indicate unique name for 'total_win' item collection item in '[63.4] Win' scene.
        /// </summary>
        public const string WinScene_TotalWin_Id = "total_win";

        /// <summary>
        /// Indicate unique name for 'txt_formula' Multi-line Text item in '[63.4] Win' scene.
        /// </summary>
        public const string WinScene_TxtFormula_Id = "txt_formula";
    }
}
