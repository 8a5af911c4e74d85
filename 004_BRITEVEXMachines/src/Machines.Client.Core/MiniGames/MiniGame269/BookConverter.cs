/*
 * Maps a server response to a BookDto, taking the user's selection from the response as the book
 * index.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class BookConverter : ServerConverter<BookDto>
  {
    public override BookDto Convert( CommonResponse response )
    {
      return new BookDto()
      {
        BookIndex = response.userSelection,
      };
    }
  }
}
