/*
 * Saved bonus progress: the chosen index and pet type for each step, in step order.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
  #region

  using System.Collections.Generic;
  using NewMinigameEngine.Core;

  #endregion

  public class RestoreDto: DtoBase
  {
    public List<int> SelectedIndexes;
    public List<PetTypes> SelectedTypes;
  }
}
