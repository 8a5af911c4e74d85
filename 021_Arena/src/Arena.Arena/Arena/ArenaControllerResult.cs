/*
 * Result types that an arena controller returns to report what the user picked. OpenRoomResult
 * carries the room to open. OpenGameResult carries the game switch event and the room it came
 * from.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Events;

namespace BRITEVEX.Arena.Arena.Arena
{
  public class ArenaControllerResults
  {
    public class ResultBase : ControllerResultBase
    {
      protected ResultBase(UIControllerBase controller)
        : base(controller)
      {
      }
    }

    public class OpenRoomResult : ResultBase
    {
      public readonly ArenaRoom Room;

      public OpenRoomResult(UIControllerBase controller, ArenaRoom room)
        : base(controller)
      {
        Room = room;
      }
    }

    public class OpenGameResult : ResultBase
    {
      public readonly SwitchGameEvent Event;
      /// <summary>
      /// The room the game was opened from, kept next to the switch event so the receiver knows
      /// which room started the switch.
      /// </summary>
      public readonly ArenaRoom GameFromRoom;

      public OpenGameResult(UIControllerBase controller, SwitchGameEvent switchGameEvent, ArenaRoom gameFromRoom)
        : base(controller)
      {
        Event = switchGameEvent;
        GameFromRoom = gameFromRoom;
      }
    }
  }
}
