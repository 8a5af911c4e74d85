/*
 * Turns a saved server response into restore data. It copies the plain fields and, once the round
 * is above 0, takes the multiplier and player type from the saved room number. NUMBER_OF_ROOM
 * defaults to 0 when it is missing or null.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame32
{
  public class Restore32Converter : ServerConverter<Restore32Dto>
  {
    public override Restore32Dto Convert(CommonResponse response)
    {
      var prms = new Restore32Dto();
      prms.Icons = response.icons;
      prms.UserSelection = response.userSelection;
      prms.LevelAmount = (long)response.levelAmount;
      prms.TotalWin = (long)response.amount;
      prms.IsFinished = response.GetState() == BonusState.Closed;
      prms.BonusFinishType = response.bonusFinishType;
      prms.CurrentRound = response.bonusLevel;
      object numberOfRoomObject;
      var numberOfRoom = 0;
      if (response.additionalValues.TryGetValue("NUMBER_OF_ROOM", out numberOfRoomObject) &&
          numberOfRoomObject != null)
      {
        numberOfRoom = System.Convert.ToInt32(numberOfRoomObject);
      }

      object multipliersObject;
      if (response.additionalValues.TryGetValue("MULTIPLIERS", out multipliersObject) &&
          multipliersObject != null)
      {
        // Each MULTIPLIERS entry is converted to an int, in the same order as the saved array.
        prms.MultiplierIcons = (multipliersObject as object[]).Select(System.Convert.ToInt32).ToArray();
      }

      // Example: room 1 with MULTIPLIERS [2, 5] gives Multiplier 5 and PlayerType blue. When
      // bonusLevel is 1, the room number also replaces UserSelection.
      if (prms.CurrentRound > 0)
      {
        if (prms.MultiplierIcons != null)
        {
          prms.Multiplier = prms.MultiplierIcons[numberOfRoom];
        }

        if (response.bonusLevel == 1)
        {
          prms.UserSelection = numberOfRoom;
        }

        if (numberOfRoom == 0)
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
