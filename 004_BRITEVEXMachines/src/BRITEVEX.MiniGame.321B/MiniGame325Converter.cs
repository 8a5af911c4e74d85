/*
 * Maps a live server response into this bonus's round data. Only on round 1 are the icons read as
 * multipliers, and the selection picks one: icons [2, 5] with selection 1 give 5. Selection 0
 * means the red player type; any other selection means blue.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame32
{
  public class MiniGame32Converter : ServerConverter<MiniGame32Dto>
  {
    public override MiniGame32Dto Convert(CommonResponse response)
    {
      var prms = new MiniGame32Dto();
      prms.Icons = response.icons;
      prms.UserSelection = response.userSelection;
      prms.LevelAmount = (long)response.levelAmount;
      prms.TotalWin = (long)response.amount;
      prms.IsFinished = response.GetState() == BonusState.Closed;
      prms.BonusFinishType = response.bonusFinishType;
      prms.CurrentRound = response.bonusLevel;

      if (prms.CurrentRound == 1)
      {
        prms.MultiplierIcons = response.icons;
        prms.Multiplier = prms.MultiplierIcons[prms.UserSelection];

        if (prms.UserSelection == 0)
        {
          prms.PlayerType = Constants.PlayerType_Red_Cat;
        }
        else
        {
          prms.PlayerType = Constants.PlayerType_Blue_Dog;
        }
      }

      return prms;
    }
  }
}
