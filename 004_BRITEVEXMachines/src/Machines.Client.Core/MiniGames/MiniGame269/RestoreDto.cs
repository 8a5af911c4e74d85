/*
 * TaleRoundIndex stays -1 unless the choice list has odd length.
 */
using System.Collections.Generic;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class RestoreDto : DtoBase
  {
    public int TaleRoundIndex;
    public List<int> SelectedBooks;
  }
}
