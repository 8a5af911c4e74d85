/*
 * Carries the book index chosen by the user, as BookConverter fills it.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class BookDto : DtoBase
  {
    public int BookIndex;
  }
}
