/*
 * Adds the user's selected index to the data that TaleConverter fills.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class TaleDto : DtoBase
  {
    public int SelectedIndex;
  }
}
