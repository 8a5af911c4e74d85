/*
 * Turns server responses into the DTOs this game uses, and holds the scene paths, object ids,
 * state names and name patterns its scenes look up. TombConverter maps a pick's response,
 * including the picked index and the fails count. RestoreConverter maps the same amounts, icons
 * and fails count plus the values list, but sets no picked index. Both copy the icon list into a
 * new array and cast the level amount and the total amount to long.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame15
{
  public class TombConverter : ServerConverter<TombDto>
  {
    public override TombDto Convert(CommonResponse response)
    {
      // The casts to long drop any fractional part, so an amount of 12.9 gives a TotalWin of 12,
      // while TotalAmount below keeps 12.9.
      var dto = new TombDto
      {
        LevelAmount = (long)response.levelAmount,
        TotalWin = (long)response.amount
      };
      dto.SelectedIndex = response.userSelection;

      // ToArray copies the icons, so later changes to the response's list do not reach the DTO.
      dto.Icons = response.icons.ToArray();
      dto.FailsCount = response.failsCount;
      dto.TotalAmount = response.amount;

      return dto;
    }
  }

  public class RestoreConverter : ServerConverter<RestoreDto>
  {
    /// <summary>
    /// Uses the same amount and icon mapping as TombConverter, but reads the values list into
    /// SelectedValues and sets no selected index and no unrounded total.
    /// </summary>
    public override RestoreDto Convert(CommonResponse response)
    {
      var dto = new RestoreDto
      {
        LevelAmount = (long)response.levelAmount,
        TotalWin = (long)response.amount
      };

      dto.Icons = response.icons.ToArray();

      dto.FailsCount = response.failsCount;
      dto.SelectedValues = response.values.ToArray();

      return dto;

    }
  }

  /// <summary>
  /// Adds the picked index, the fail count and the amount as a double, next to the long TotalWin it
  /// inherits.
  /// </summary>
  public class TombDto : DtoBase
  {
    public int SelectedIndex;
    public int FailsCount;
    public double TotalAmount;
  }

  /// <summary>
  /// Carries the values list as SelectedValues, together with the fail count.
  /// </summary>
  public class RestoreDto : DtoBase
  {
    public int[] SelectedValues;
    public int FailsCount;
  }

  /// <summary>
  /// Ids and state names only have to be unique within one scene file, so strings such as
  /// "transition" and "off" repeat across scenes. Each constant name is therefore prefixed with its
  /// scene and nesting path.
  /// </summary>
  public class Constants
  {
    /* Intro Scene */
    public const string IntroScene_Path = "bonus/intro/scene.object";
    public const string IntroScene_TransitionId = "transition";
    public const string IntroScene_StartId = "start";
    // -- transition states
    public const string IntroScene_Transition_OffState = "off";
    public const string IntroScene_Transition_InState = "in";
    /* End of Intro Scene */

    /* Round0 Scene */
    //Scene
    public const string Round0Scene_Path = "bonus/round0/scene.object";
    public const string Round0Scene_TransitionId ="transition";
    public const string Round0Scene_SoundsId= "sounds";
    public const string Round0Scene_ItemsId = "items";
    public const string Round0Scene_TotalWinId = "total_win";
    public const string Round0Scene_FailsId = "fails";
    // -- transition states
    public const string Round0Scene_Transition_OffState = "off";
    public const string Round0Scene_Transition_InState = "in";
    //Sounds
    public const string Round0Scene_Sounds_GhostSoundsId = "ghost_sounds";
    public const string Round0Scene_Sounds_LoseSoundId = "lose_sound";
    public const string Round0Scene_Sounds_WinSoundId = "win_sound";
    public const string Round0Scene_Sounds_StartSoundId = "start_sound";
    public const string Round0Scene_Sounds_EndSoundId = "end_sound";
    public const string Round0Scene_Sounds_BgMusicId = "bg_music";
    // -- ghost sounds states
    public const string Round0Scene_Sounds_GhostSounds_SoundStatePattern = "sound_{0}";
    public const string Round0Scene_Sounds_GhostSounds_DefaultState = "default";
    // -- lose sound states
    public const string Round0Scene_Sounds_LoseSound_PlayState = "play";
    public const string Round0Scene_Sounds_LoseSound_OffState = "off";
    // -- win sound states
    public const string Round0Scene_Sounds_WinSound_PlayState = "play";
    public const string Round0Scene_Sounds_WinSound_OffState = "off";
    // -- start sound states
    public const string Round0Scene_Sounds_StartSound_DefaultState = "default";
    public const string Round0Scene_Sounds_StartSound_PlayState = "play";
    // -- end sound states
    public const string Round0Scene_Sounds_EndSound_DefaultState = "default";
    public const string Round0Scene_Sounds_EndSound_PlayState = "play";
    // -- bg music states
    public const string Round0Scene_Sounds_BgMusic_PlayState = "play";
    public const string Round0Scene_Sounds_BgMusic_OffState = "off";
    //Items
    public const string Round0Scene_Items_GhostrtId = "ghostrt";
    public const string Round0Scene_Items_GlowrtId = "glowrt";
    // -- ghostrt states
    public const string Round0Scene_Items_Ghostrt_GhostRTStatesId = "ghostRT_states";
    public const string Round0Scene_Items_Ghostrt_GhostRTStates_DefaultState = "default";
    public const string Round0Scene_Items_Ghostrt_GhostRTStates_ShowState = "show";
    // -- glowrt states
    public const string Round0Scene_Items_Glowrt_LightStatesId = "light_states";
    public const string Round0Scene_Items_Glowrt_LightStates_DefaultState = "default";
    public const string Round0Scene_Items_Glowrt_LightStates_ShowState = "show";
    // -- items
    public const string Round0Scene_Items_Items_Pattern = "item_{0}";
    /// <summary>
    /// Used together with Round0Scene_Items_Items_Pattern, this gives 15 item names from one
    /// pattern.
    /// </summary>
    public const int Round0Scene_Items_Items_Count = 15;
    public const string Round0Scene_Items_Items_GhostBoundsId = "ghost_bounds";
    public const string Round0Scene_Items_Items_LightBoundsId = "light_bounds";
    public const string Round0Scene_Items_Items_LoseState = "lose";
    public const string Round0Scene_Items_Items_DimmedWinState = "dimmed_win";
    public const string Round0Scene_Items_Items_LoseStaticState = "lose_static";
    public const string Round0Scene_Items_Items_UpState = "up";
    public const string Round0Scene_Items_Items_DimmedLoseState = "dimmed_lose";
    public const string Round0Scene_Items_Items_WinState = "win";
    public const string Round0Scene_Items_Items_WinStaticState = "win_static";
    public const string Round0Scene_Items_Items_GhostBounds_ResultWinId = "result_win";
    public const string Round0Scene_Items_Items_GhostBounds_ResultDimmedId = "result_dimmed";
    //Fails
    public const string Round0Scene_Fails_DeafultState = "deafult";
    public const string Round0Scene_Fails_FailRestoreState = "fail_restore";
    /// <summary>
    /// Fail states are named by filling {0}, alongside a fixed default state and a fixed restore
    /// state.
    /// </summary>
    public const string Round0Scene_Fails_FailStatePattern = "fail_{0}";
    /* End of Round0 Scene */

    /* Win Scene */
    public const string WinScene_Path = "bonus/win/scene.object";
    public const string WinScene_ShareId = "share";
    public const string WinScene_BackToGameId = "back_to_game";
    public const string WinScene_TotalWinTextId = "total_win_text";
    public const string WinScene_FormulaTextId = "formula_text";
    /* End of Win Scene */
  }
}
