/*
 * Maps a common server response into the minigame 21 DTOs. It copies icons, selection, amounts,
 * round and finish type, and marks the game finished when the response state is Closed.
 */
using System;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Infra;
using NewMinigameEngine.Core;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame21
{
  public class Restore21Converter : ServerConverter<Restore21Dto>
  {
    public override Restore21Dto Convert(CommonResponse response)
    {
      // Unlike the game converter, this leaves WinType at its default.
      var dto = new Restore21Dto
      {
        Icons = response.icons,
        UserSelection = response.userSelection,
        LevelAmount = (long)response.levelAmount,
        TotalWin = (long)response.amount,
        IsFinished = response.GetState() == BonusState.Closed,
        BonusFinishType = response.bonusFinishType,
        CurrentRound = response.bonusLevel
      };

      return dto;
    }
  }

  public class MiniGame21Converter : ServerConverter<MiniGame21Dto>
  {
    public override MiniGame21Dto Convert(CommonResponse response)
    {
      // WinType is the finish type cast to the enum without a range check, so a number with no
      // named member still passes through.
      var dto = new MiniGame21Dto
      {
        Icons = response.icons,
        UserSelection = response.userSelection,
        LevelAmount = (long)response.levelAmount,
        TotalWin = (long)response.amount,
        IsFinished = response.GetState() == BonusState.Closed,
        BonusFinishType = response.bonusFinishType,
        CurrentRound = response.bonusLevel,
        WinType = (Common.Popups.WinType)response.bonusFinishType
      };

      return dto;
    }
  }

  public class MiniGame21Dto : DtoBase
  {
    public Common.Popups.WinType WinType;
    public bool IsFinished;
    public int CurrentRound;
    public int UserSelection;
    public int BonusFinishType;
  }

  /// <summary>
  /// Adds no members to MiniGame21Dto.
  /// </summary>
  public class Restore21Dto : MiniGame21Dto
  {
  }
}
