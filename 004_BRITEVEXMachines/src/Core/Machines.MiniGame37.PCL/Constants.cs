/*
 * Holds the fixed keys for a bonus mini game that uses eight scene files: an intro, a panel, five
 * rounds and a win screen. Each scene has a relative path to its scene.object file, ids of child
 * elements, state names those elements can be switched to, name patterns with a {0} slot, and
 * counts of how many indexed elements a pattern covers. Every member is a compile-time constant,
 * so nothing here holds state and no call order applies.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame37
{

    /// <summary>
    /// Because every member is const, the C# compiler copies each value into any assembly that
    /// reads it; a changed value reaches another assembly only once that assembly is rebuilt
    /// against this one.
    /// </summary>
    public class Constants
    {

        /// <summary>
        /// The @ prefix makes this a verbatim string, but the text has no backslashes, so it equals
        /// the same literal without the @. The forward slashes are part of the value.
        /// </summary>
        public const string IntroScene_Path = @"bonus/intro/scene.object";

        public const string IntroScene_BgSoundId = @"bg_sound";

        /// <summary>
        /// On and off form a pair for the intro background sound. Their values match the panel and
        /// win scene sound states, but each is its own constant and can change alone.
        /// </summary>
        public const string IntroScene_BgSound_OnState = "on";

        public const string IntroScene_BgSound_OffState = "off";

        /// <summary>
        /// The {0} slot is a string.Format format item: string.Format(IntroScene_Buttons_Pattern,
        /// 3) yields "button_3". Passing no argument for {0} makes string.Format throw a
        /// FormatException.
        /// </summary>
        public const string IntroScene_Buttons_Pattern = "button_{0}";

        /// <summary>
        /// Five buttons match the pattern above. Whether indexes start at 0 or 1 is left to the
        /// caller: 0 to 4 gives button_0 to button_4, and 1 to 5 gives button_1 to button_5.
        /// </summary>
        public const int IntroScene_Buttons_Count = 5;

        /// <summary>
        /// The same "name_text" value appears again for the panel texts and the win scene texts,
        /// held in separate constants.
        /// </summary>
        public const string IntroScene_Buttons_NameTextId = @"name_text";

        /// <summary>
        /// These three states are for the intro buttons; "up" and "win" reuse words that name
        /// states of other elements elsewhere in this class.
        /// </summary>
        public const string IntroScene_Buttons_WinState = "win";

        public const string IntroScene_Buttons_UpState = "up";

        public const string IntroScene_Buttons_DimmedState = "dimmed";

        /// <summary>
        /// The panel scene gathers three sound ids, a pick lane, text and placeholder groups, a
        /// total win text and the panel element itself.
        /// </summary>
        public const string PanelScene_Path = @"bonus/panel/scene.object";

        public const string PanelScene_YeahSoundId = @"yeah_sound";

        public const string PanelScene_WinSoundId = @"win_sound";

        public const string PanelScene_BgSoundId = @"bg_sound";

        public const string PanelScene_PickLaneId = @"pick_lane";

        public const string PanelScene_TextsId = @"texts";

        public const string PanelScene_PlaceholdersId = @"placeholders";

        public const string PanelScene_TotalWinTextId = @"total_win_text";

        public const string PanelScene_PanelId = @"panel";

        /// <summary>
        /// The yeah and win sounds both use "play" and "off", but through separate constants, so
        /// changing one pair leaves the other untouched.
        /// </summary>
        public const string PanelScene_YeahSound_PlayState = "play";

        public const string PanelScene_YeahSound_OffState = "off";

        public const string PanelScene_WinSound_PlayState = "play";

        public const string PanelScene_WinSound_OffState = "off";

        public const string PanelScene_BgSound_OnState = "on";

        public const string PanelScene_BgSound_OffState = "off";

        /// <summary>
        /// The pick lane has only two states, default and show.
        /// </summary>
        public const string PanelScene_PickLane_DefaultState = "default";

        public const string PanelScene_PickLane_ShowState = "show";

        /// <summary>
        /// The doubled "Texts" in the name pairs the texts group id above with the items inside it.
        /// The pattern text equals the win scene texts pattern.
        /// </summary>
        public const string PanelScene_Texts_Texts_Pattern = "text_{0}";

        public const int PanelScene_Texts_Texts_Count = 5;

        public const string PanelScene_Texts_Texts_NameTextId = @"name_text";

        /// <summary>
        /// Five placeholders match this pattern, the same count as the texts, places and players of
        /// the panel.
        /// </summary>
        public const string PanelScene_Placeholders_Placeholders_Pattern = "placeholder_{0}";

        public const int PanelScene_Placeholders_Placeholders_Count = 5;

        /// <summary>
        /// Formatting with 2 gives "place_2". Places can be in default, static or appear states.
        /// </summary>
        public const string PanelScene_Places_Pattern = "place_{0}";

        public const int PanelScene_Places_Count = 5;

        public const string PanelScene_Places_PositionId = @"position";

        public const string PanelScene_Places_DefaultState = "default";

        public const string PanelScene_Places_StaticState = "static";

        public const string PanelScene_Places_AppearState = "appear";

        public const string PanelScene_Places_Position_PositionAnimId = @"position_anim";

        /// <summary>
        /// This pattern has the same text as the places pattern, so formatting both with the same
        /// number gives equal strings; one names a place element, the other a state of its position
        /// animation.
        /// </summary>
        public const string PanelScene_Places_Position_PositionAnim_PlaceStatePattern = "place_{0}";

        /// <summary>
        /// This pattern equals the round scenes' players pattern, though it is a separate constant.
        /// </summary>
        public const string PanelScene_Players_Pattern = "player_{0}";

        public const int PanelScene_Players_Count = 5;

        public const string PanelScene_Players_Person0Id = @"person_0";

        public const string PanelScene_Players_DefaultState = "default";

        public const string PanelScene_Players_WinState = "win";

        public const string PanelScene_Players_BlinkState = "blink";

        /// <summary>
        /// Points text and person background are ids inside the person_0 element of each panel
        /// player.
        /// </summary>
        public const string PanelScene_Players_Person0_PointsTextId = @"points_text";

        public const string PanelScene_Players_Person0_PersonBgId = @"person_bg";

        /// <summary>
        /// Formatting with 4 gives "color_4", a state name for the person background.
        /// </summary>
        public const string PanelScene_Players_Person0_PersonBg_ColorStatePattern = "color_{0}";

        /// <summary>
        /// Formatting with 1 gives "round_1", a state name for the panel element.
        /// </summary>
        public const string PanelScene_Panel_RoundStatePattern = "round_{0}";

        /// <summary>
        /// Rounds 1 to 5 each get their own block with the same kinds of members and mostly the
        /// same values, differing in the path and in which elements are present.
        /// </summary>
        public const string Round1Scene_Path = @"bonus/round1/scene.object";

        public const string Round1Scene_PickSoundId = @"pick_sound";

        public const string Round1Scene_BgId = @"bg";

        public const string Round1Scene_PickSound_PlayState = "play";

        public const string Round1Scene_PickSound_OffState = "off";

        public const string Round1Scene_Players_Pattern = "player_{0}";

        public const int Round1Scene_Players_Count = 5;

        /// <summary>
        /// Each round 1 player has flag, color and color_2 children.
        /// </summary>
        public const string Round1Scene_Players_FlagId = @"flag";

        public const string Round1Scene_Players_ColorId = @"color";

        public const string Round1Scene_Players_Color2Id = @"color_2";

        public const string Round1Scene_Players_DefaultState = "default";

        /// <summary>
        /// Players switch to a state from this pattern, for example "place_3" for 3.
        /// </summary>
        public const string Round1Scene_Players_PlaceStatePattern = "place_{0}";

        public const string Round1Scene_Players_Flag_PointsId = @"points";

        /// <summary>
        /// The "flag_color" id appears twice: once under the flag and once under flag_length inside
        /// it. Both constants hold the same text, so the nesting is carried only by which element
        /// the caller looks in.
        /// </summary>
        public const string Round1Scene_Players_Flag_FlagColorId = @"flag_color";

        public const string Round1Scene_Players_Flag_DefaultState = "default";

        public const string Round1Scene_Players_Flag_ShowState = "show";

        public const string Round1Scene_Players_Flag_FlagColor_FlagLengthId = @"flag_length";

        /// <summary>
        /// The flag color is switched to states from this pattern; formatting with 0 gives
        /// "color_0".
        /// </summary>
        public const string Round1Scene_Players_Flag_FlagColor_ColorStatePattern = "color_{0}";

        public const string Round1Scene_Players_Flag_FlagColor_FlagLength_FlagColorId = @"flag_color";

        public const string Round1Scene_Players_Flag_FlagColor_FlagLength_DefaultState = "default";

        /// <summary>
        /// The flag length element has a default state plus place states from this pattern.
        /// </summary>
        public const string Round1Scene_Players_Flag_FlagColor_FlagLength_PlaceStatePattern = "place_{0}";

        /// <summary>
        /// Color and color_2 use the same pattern text, so the same index gives the same state name
        /// on both.
        /// </summary>
        public const string Round1Scene_Players_Color_ColorStatePattern = "color_{0}";

        public const string Round1Scene_Players_Color2_ColorStatePattern = "color_{0}";

        public const string Round1Scene_Items_Pattern = "item_{0}";

        public const int Round1Scene_Items_Count = 5;

        /// <summary>
        /// Items cycle through static, up and pick states; five items match the pattern above.
        /// </summary>
        public const string Round1Scene_Items_StaticState = "static";

        public const string Round1Scene_Items_UpState = "up";

        public const string Round1Scene_Items_PickState = "pick";

        /// <summary>
        /// The background of each round has only two states, move and static.
        /// </summary>
        public const string Round1Scene_Bg_MoveState = "move";

        public const string Round1Scene_Bg_StaticState = "static";

        /// <summary>
        /// Round 2 repeats the round 1 layout value for value apart from its path.
        /// </summary>
        public const string Round2Scene_Path = @"bonus/round2/scene.object";

        public const string Round2Scene_PickSoundId = @"pick_sound";

        public const string Round2Scene_BgId = @"bg";

        public const string Round2Scene_PickSound_PlayState = "play";

        public const string Round2Scene_PickSound_OffState = "off";

        public const string Round2Scene_Players_Pattern = "player_{0}";

        public const int Round2Scene_Players_Count = 5;

        public const string Round2Scene_Players_FlagId = @"flag";

        public const string Round2Scene_Players_ColorId = @"color";

        public const string Round2Scene_Players_Color2Id = @"color_2";

        public const string Round2Scene_Players_DefaultState = "default";

        public const string Round2Scene_Players_PlaceStatePattern = "place_{0}";

        public const string Round2Scene_Players_Flag_PointsId = @"points";

        public const string Round2Scene_Players_Flag_FlagColorId = @"flag_color";

        public const string Round2Scene_Players_Flag_DefaultState = "default";

        public const string Round2Scene_Players_Flag_ShowState = "show";

        public const string Round2Scene_Players_Flag_FlagColor_FlagLengthId = @"flag_length";

        public const string Round2Scene_Players_Flag_FlagColor_ColorStatePattern = "color_{0}";

        public const string Round2Scene_Players_Flag_FlagColor_FlagLength_FlagColorId = @"flag_color";

        public const string Round2Scene_Players_Flag_FlagColor_FlagLength_DefaultState = "default";

        public const string Round2Scene_Players_Flag_FlagColor_FlagLength_PlaceStatePattern = "place_{0}";

        public const string Round2Scene_Players_Color_ColorStatePattern = "color_{0}";

        public const string Round2Scene_Players_Color2_ColorStatePattern = "color_{0}";

        public const string Round2Scene_Items_Pattern = "item_{0}";

        public const int Round2Scene_Items_Count = 5;

        public const string Round2Scene_Items_StaticState = "static";

        public const string Round2Scene_Items_UpState = "up";

        public const string Round2Scene_Items_PickState = "pick";

        public const string Round2Scene_Bg_MoveState = "move";

        public const string Round2Scene_Bg_StaticState = "static";

        /// <summary>
        /// Round 3 repeats the round 1 layout apart from its path.
        /// </summary>
        public const string Round3Scene_Path = @"bonus/round3/scene.object";

        public const string Round3Scene_PickSoundId = @"pick_sound";

        public const string Round3Scene_BgId = @"bg";

        public const string Round3Scene_PickSound_PlayState = "play";

        public const string Round3Scene_PickSound_OffState = "off";

        public const string Round3Scene_Players_Pattern = "player_{0}";

        public const int Round3Scene_Players_Count = 5;

        public const string Round3Scene_Players_FlagId = @"flag";

        /// <summary>
        /// Round 3 declares color_2 before color; the order of const declarations has no effect on
        /// their values.
        /// </summary>
        public const string Round3Scene_Players_Color2Id = @"color_2";

        public const string Round3Scene_Players_ColorId = @"color";

        public const string Round3Scene_Players_DefaultState = "default";

        public const string Round3Scene_Players_PlaceStatePattern = "place_{0}";

        public const string Round3Scene_Players_Flag_PointsId = @"points";

        public const string Round3Scene_Players_Flag_FlagColorId = @"flag_color";

        public const string Round3Scene_Players_Flag_DefaultState = "default";

        public const string Round3Scene_Players_Flag_ShowState = "show";

        public const string Round3Scene_Players_Flag_FlagColor_FlagLengthId = @"flag_length";

        public const string Round3Scene_Players_Flag_FlagColor_ColorStatePattern = "color_{0}";

        public const string Round3Scene_Players_Flag_FlagColor_FlagLength_FlagColorId = @"flag_color";

        public const string Round3Scene_Players_Flag_FlagColor_FlagLength_DefaultState = "default";

        public const string Round3Scene_Players_Flag_FlagColor_FlagLength_PlaceStatePattern = "place_{0}";

        public const string Round3Scene_Players_Color2_ColorStatePattern = "color_{0}";

        public const string Round3Scene_Players_Color_ColorStatePattern = "color_{0}";

        public const string Round3Scene_Items_Pattern = "item_{0}";

        public const int Round3Scene_Items_Count = 5;

        public const string Round3Scene_Items_StaticState = "static";

        public const string Round3Scene_Items_UpState = "up";

        public const string Round3Scene_Items_PickState = "pick";

        public const string Round3Scene_Bg_MoveState = "move";

        public const string Round3Scene_Bg_StaticState = "static";

        /// <summary>
        /// Round 4 declares no color or color_2 ids for its players, only the flag.
        /// </summary>
        public const string Round4Scene_Path = @"bonus/round4/scene.object";

        public const string Round4Scene_PickSoundId = @"pick_sound";

        public const string Round4Scene_BgId = @"bg";

        public const string Round4Scene_PickSound_PlayState = "play";

        public const string Round4Scene_PickSound_OffState = "off";

        public const string Round4Scene_Players_Pattern = "player_{0}";

        /// <summary>
        /// Five players match the round 4 player pattern, as in the other rounds.
        /// </summary>
        public const int Round4Scene_Players_Count = 5;

        public const string Round4Scene_Players_FlagId = @"flag";

        public const string Round4Scene_Players_DefaultState = "default";

        public const string Round4Scene_Players_PlaceStatePattern = "place_{0}";

        public const string Round4Scene_Players_Flag_PointsId = @"points";

        public const string Round4Scene_Players_Flag_FlagColorId = @"flag_color";

        public const string Round4Scene_Players_Flag_DefaultState = "default";

        public const string Round4Scene_Players_Flag_ShowState = "show";

        public const string Round4Scene_Players_Flag_FlagColor_FlagLengthId = @"flag_length";

        public const string Round4Scene_Players_Flag_FlagColor_ColorStatePattern = "color_{0}";

        public const string Round4Scene_Players_Flag_FlagColor_FlagLength_FlagColorId = @"flag_color";

        public const string Round4Scene_Players_Flag_FlagColor_FlagLength_DefaultState = "default";

        public const string Round4Scene_Players_Flag_FlagColor_FlagLength_PlaceStatePattern = "place_{0}";

        public const string Round4Scene_Items_Pattern = "item_{0}";

        public const int Round4Scene_Items_Count = 5;

        public const string Round4Scene_Items_StaticState = "static";

        public const string Round4Scene_Items_UpState = "up";

        public const string Round4Scene_Items_PickState = "pick";

        public const string Round4Scene_Bg_MoveState = "move";

        public const string Round4Scene_Bg_StaticState = "static";

        /// <summary>
        /// Round 5 adds an fg element alongside bg.
        /// </summary>
        public const string Round5Scene_Path = @"bonus/round5/scene.object";

        public const string Round5Scene_PickSoundId = @"pick_sound";

        /// <summary>
        /// The fg element uses the same move and static states as bg.
        /// </summary>
        public const string Round5Scene_FgId = @"fg";

        public const string Round5Scene_BgId = @"bg";

        public const string Round5Scene_PickSound_PlayState = "play";

        public const string Round5Scene_PickSound_OffState = "off";

        public const string Round5Scene_Players_Pattern = "player_{0}";

        public const int Round5Scene_Players_Count = 5;

        public const string Round5Scene_Players_FlagId = @"flag";

        public const string Round5Scene_Players_ColorId = @"color";

        public const string Round5Scene_Players_Color2Id = @"color_2";

        public const string Round5Scene_Players_DefaultState = "default";

        public const string Round5Scene_Players_PlaceStatePattern = "place_{0}";

        public const string Round5Scene_Players_Flag_PointsId = @"points";

        public const string Round5Scene_Players_Flag_FlagColorId = @"flag_color";

        public const string Round5Scene_Players_Flag_DefaultState = "default";

        public const string Round5Scene_Players_Flag_ShowState = "show";

        public const string Round5Scene_Players_Flag_FlagColor_FlagLengthId = @"flag_length";

        public const string Round5Scene_Players_Flag_FlagColor_ColorStatePattern = "color_{0}";

        public const string Round5Scene_Players_Flag_FlagColor_FlagLength_FlagColorId = @"flag_color";

        public const string Round5Scene_Players_Flag_FlagColor_FlagLength_DefaultState = "default";

        public const string Round5Scene_Players_Flag_FlagColor_FlagLength_PlaceStatePattern = "place_{0}";

        public const string Round5Scene_Players_Color_ColorStatePattern = "color_{0}";

        public const string Round5Scene_Players_Color2_ColorStatePattern = "color_{0}";

        /// <summary>
        /// These fg states hold the same text as the bg states below but are separate constants.
        /// </summary>
        public const string Round5Scene_Fg_MoveState = "move";

        public const string Round5Scene_Fg_StaticState = "static";

        public const string Round5Scene_Items_Pattern = "item_{0}";

        public const int Round5Scene_Items_Count = 5;

        public const string Round5Scene_Items_StaticState = "static";

        public const string Round5Scene_Items_UpState = "up";

        public const string Round5Scene_Items_PickState = "pick";

        public const string Round5Scene_Bg_MoveState = "move";

        public const string Round5Scene_Bg_StaticState = "static";

        /// <summary>
        /// The win scene has eight child ids: bg sound, back to game, place text, formula text,
        /// total win text, share, pages, texts and fireworks.
        /// </summary>
        public const string WinScene_Path = @"bonus/win/scene.object";

        public const string WinScene_BgSoundId = @"bg_sound";

        public const string WinScene_BackToGameId = @"back_to_game";

        public const string WinScene_PlaceTextId = @"place_text";

        public const string WinScene_FormulaTextId = @"formula_text";

        public const string WinScene_TotalWinTextId = @"total_win_text";

        public const string WinScene_ShareId = @"share";

        public const string WinScene_PagesId = @"pages";

        public const string WinScene_TextsId = @"texts";

        public const string WinScene_FireworksId = @"fireworks";

        public const string WinScene_BgSound_OnState = "on";

        public const string WinScene_BgSound_OffState = "off";

        /// <summary>
        /// The place text is switched to a state from this pattern; formatting with 1 gives
        /// "place_1".
        /// </summary>
        public const string WinScene_PlaceText_PlaceStatePattern = "place_{0}";

        /// <summary>
        /// Pages have two states, win and lose.
        /// </summary>
        public const string WinScene_Pages_WinState = "win";

        public const string WinScene_Pages_LoseState = "lose";

        /// <summary>
        /// Five text items match this pattern, each with a name text and color states.
        /// </summary>
        public const string WinScene_Texts_Texts_Pattern = "text_{0}";

        public const int WinScene_Texts_Texts_Count = 5;

        public const string WinScene_Texts_Texts_NameTextId = @"name_text";

        /// <summary>
        /// Formatting with 2 gives "color_2", the same text as the color_2 element id in the round
        /// scenes, though here it is a state name.
        /// </summary>
        public const string WinScene_Texts_Texts_ColorStatePattern = "color_{0}";

        /// <summary>
        /// Five shirts match this pattern; each has a shirt_state child and takes place states of
        /// its own.
        /// </summary>
        public const string WinScene_Shirts_Pattern = "shirt_{0}";

        public const int WinScene_Shirts_Count = 5;

        public const string WinScene_Shirts_ShirtStateId = @"shirt_state";

        public const string WinScene_Shirts_PlaceStatePattern = "place_{0}";

        /// <summary>
        /// The shirt state child switches between default and win.
        /// </summary>
        public const string WinScene_Shirts_ShirtState_DefaultState = "default";

        public const string WinScene_Shirts_ShirtState_WinState = "win";

        public const string WinScene_Fireworks_DefaultState = "default";

        /// <summary>
        /// Formatting with 2 gives "win_2".
        /// </summary>
        public const string WinScene_Fireworks_WinStatePattern = "win_{0}";

        /// <summary>
        /// This pattern has no underscore before the slot, so formatting with 2 gives "repeat2",
        /// while the win pattern above gives "win_2".
        /// </summary>
        public const string WinScene_Fireworks_RepeatStatePattern = "repeat{0}";
    }
}
