/*
 * Holds the string keys for the three scene files of a bonus mini-game, the object ids and state
 * names inside the intro, round and win scenes, and the sizes of the indexed object groups. Every
 * member is a compile-time constant, so code in other assemblies keeps the old value until it is
 * rebuilt. Keys are grouped by scene: a path, then the object ids in that scene, then the state
 * names for each object. Id patterns carry a {0} slot for an index and sit next to a count
 * constant.
 */
using Evtero;

namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
	/// <summary>
	/// Has no instance data; every member is const and is read as Constants.Name.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// StartPopup loads the same literal path itself rather than this constant, so editing this
		/// value does not move it.
		/// </summary>
		public const string IntroScene_Path = "bonus/intro/scene.object";

		/// <summary>
		/// Type: <see cref="Evtero.Scene.Button"/>
		/// </summary>
		public const string IntroScene_Start_Id = "start";

		public const string RoundScene_Path = "bonus/round/scene.object";
		/// <summary>
		/// Type: <see cref="Evtero.Scene.Instance"/><see cref="Evtero.Scene.StateMachine"/>
		/// </summary>
		public const string RoundScene_RTWizard_WizardStm_Id = "wizard_stm";

		/// <summary>
		/// The wizard and owl state machines both use the state names default and anim, but each
		/// has its own constant, so changing one leaves the other untouched.
		/// </summary>
		public const string RoundScene_RTWizard_WizardStm_Default_State = "default";

		public const string RoundScene_RTWizard_WizardStm_Anim_State = "anim"; 

		/// <summary>
		/// Type: <see cref="Evtero.Scene.RemoteObject"/>
		/// child_pages: <see cref="RoundScene_RTWizard_WizardStm_Id"/>
		/// </summary>
		public const string RoundScene_RTWizard_Id = "RT_wizard";

		// c. RoundScene.RT_owl
		/// <summary>
		/// Type: <see cref="Evtero.Scene.Instance"/><see cref="Evtero.Scene.StateMachine"/>
		/// </summary>
		public const string RoundScene_RTOwl_OwlStm_Id = "owl_stm";

		public const string RoundScene_RTOwl_OwlStm_Default_State = "default";	
		
		public const string RoundScene_RTOwl_OwlStm_Anim_State = "anim";

		/// <summary>
		/// Type: <see cref="Evtero.Scene.RemoteObject"/>
		/// child_pages: <see cref="RoundScene_RTOwl_OwlStm_Id"/>
		/// </summary>
		public const string RoundScene_RTOwl_Id = "RT_owl";

		public const string RoundScene_ItemSounds_Id = "item_sounds";
		public const string RoundScene_ItemSounds_Default_State = "default";
		public const string RoundScene_ItemSounds_Down_State = "down";
		public const string RoundScene_ItemSounds_WinCoins_State = "win_coins";
		public const string RoundScene_ItemSounds_WinPicks_State = "win_picks";
		public const string RoundScene_ItemSounds_WinMultip_State = "win_multip";
		public const string RoundScene_BgMusic_Id = "bg_music";
		public const string RoundScene_BgMusic_Default_State = "default";
		public const string RoundScene_BgMusic_LowSound_State = "low_sound";
		public const string RoundScene_BgMusic_FadeOut_State = "fade_out";
		public const string RoundScene_BgMusic_Show_State = "show"; 
		public const string RoundScene_BigWinMc_Id = "big_win_mc";
		public const string RoundScene_BigWinMc_Default_State = "default";
		public const string RoundScene_BigWinMc_Anim_State = "anim";
		public const string RoundScene_PickStar_Id = "pick_star";
		public const string RoundScene_PickStar_Default_State = "default"; 
		public const string RoundScene_PickStar_Show_State = "show";

		/// <summary>
		/// Same value as RoundScene_MultipPanel_MultipTxt_Id and
		/// RoundScene_PicksPanel_MultipTxt_Id; they are separate constants, so editing one leaves
		/// the other two as multip_txt.
		/// </summary>
		public const string RoundScene_FlyingObj_MultipTxt_Id = "multip_txt";
		public const string RoundScene_FlyingObj_Id = "flying_obj";
		public const string RoundScene_FlyingObj_FlyCoins_State = "fly_coins";
		public const string RoundScene_FlyingObj_Default_State = "default";
		public const string RoundScene_FlyingObj_ExplosionCoins_State = "explosion_coins";
		public const string RoundScene_FlyingObj_FlyPicks_State = "fly_picks";
		public const string RoundScene_FlyingObj_FlyMultip_State = "fly_multip";
		public const string RoundScene_FlyingObj_MultipTotalwin_State = "multip_totalwin";

		public const string RoundScene_MultipPicks_Win_Picks_Id = "picks";
		public const string RoundScene_MultipPicks_Win_Id = "win";
		/// <summary>
		/// Format pattern for the multiplier pick ids: filling {0} with an index through
		/// string.Format gives, for index 3, multip_picks_3, and RoundScene_MultipPickss_Count sets
		/// the group size at 8.
		/// </summary>
		public const string RoundScene_MultipPickss_Id_Pattern = "multip_picks_{0}";
		public const int RoundScene_MultipPickss_Count = 8;

		public const string RoundScene_MultipPicks_Default_State = "default";
		public const string RoundScene_MultipPicks_DimPicks_State = "dim_picks";
		public const string RoundScene_MultipPicks_WinPicks_State = "win_picks";
		public const string RoundScene_MultipPicks_DimMultip_State = "dim_multip";
		public const string RoundScene_MultipPicks_WinMultip_State = "win_multip";
		public const string RoundScene_Item_WinTxt_Id = "win_txt";

		/// <summary>
		/// Pattern for the grid item ids, filled the same way as the multip_picks pattern;
		/// RoundScene_Items_Count makes it a group of 24.
		/// </summary>
		public const string RoundScene_Items_Id_Pattern = "item_{0}";
		public const int RoundScene_Items_Count = 24;

		public const string RoundScene_Item_DimCoins_State = "dim_coins";
		public const string RoundScene_Item_DimMultip_State = "dim_multip";
		public const string RoundScene_Item_WinPicks_State = "win_picks";
		public const string RoundScene_Item_Up_State = "up";
		public const string RoundScene_Item_WinMultip_State = "win_multip";
		public const string RoundScene_Item_DimPicks_State = "dim_picks";
		public const string RoundScene_Item_WinCoins_State = "win_coins";
		public const string RoundScene_Item_Empty_State = "empty";

		/// <summary>
		/// Pattern for the group of four pr_item ids, which have only the off and up states listed
		/// after it.
		/// </summary>
		public const string RoundScene_PrItems_Id_Pattern = "pr_item_{0}";
		public const int RoundScene_PrItems_Count = 4;

		public const string RoundScene_PrItem_Off_State = "off";
		public const string RoundScene_PrItem_Up_State = "up";

		/// <summary>
		/// Panel ids for the instruction, total win, multiplier and picks displays; each panel's
		/// text child id is declared just above its panel id.
		/// </summary>
		public const string RoundScene_Instruction_Id = "instruction";
		public const string RoundScene_Instruction_Default_State = "default";
		public const string RoundScene_Instruction_Off_State = "off";
		public const string RoundScene_TotalwinPanel_TotalwinTxt_Id = "totalwin_txt";
		public const string RoundScene_TotalwinPanel_Id = "totalwin_panel";
		public const string RoundScene_TotalwinPanel_Default_State = "default";
		public const string RoundScene_TotalwinPanel_Anim_State = "anim";
		public const string RoundScene_MultipPanel_MultipTxt_Id = "multip_txt";
		public const string RoundScene_MultipPanel_Id = "multip_panel";
		public const string RoundScene_MultipPanel_Default_State = "default";
		public const string RoundScene_MultipPanel_Anim_State = "anim";
		/// <summary>
		/// Named for the picks panel but holds multip_txt, the same value as the two multip_txt ids
		/// above.
		/// </summary>
		public const string RoundScene_PicksPanel_MultipTxt_Id = "multip_txt";
		public const string RoundScene_PicksPanel_Id = "picks_panel";
		public const string RoundScene_PicksPanel_Default_State = "default";
		public const string RoundScene_PicksPanel_Anim_State = "anim"; 

		/// <summary>
		/// FinishPopup writes these same strings as its own literals, including pages, which it
		/// sets to the win or lose state.
		/// </summary>
		public const string WinScene_Path = "bonus/win/scene.object";
		public const string WinScene_Pages_FormulaText_Id = "formula_text";
		public const string WinScene_Pages_TotalWinText_Id = "total_win_text";
		public const string WinScene_Pages_BackToGame_Id = "back_to_game";
		public const string WinScene_Pages_Share_Id = "share";
		public const string WinScene_Pages_Id = "pages"; 
	}
}
