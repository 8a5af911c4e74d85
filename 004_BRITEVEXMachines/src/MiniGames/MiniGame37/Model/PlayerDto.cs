/*
 * Data carriers for this game: RestoreDto holds the state used to resume a game, and PlayerDto
 * describes one seat, including its points, color, slot index and avatar.
 */
using NewMinigameEngine.Core;
using SYDENOR.Common.UI.Controls;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    public class RestoreDto : DtoBase
    {
        public int BonusLevel;
        public System.Collections.Generic.List<RoundDto> RoundResults;
        public int[] Colors;
        public string[] PlayerIds;
    }

    public class PlayerDto : DtoBase
    {
        public string Id;
        public string Name;
        public int Points;
        public int Place;
        public int Color;
        public int Index;
        public bool IsSnUser;
        public WebImageSceneObject Avatar;

        public PlayerDto()
        {
            // Players start as social-network users; PlayersProvider clears IsSnUser for
            // stand-alone players.
            IsSnUser = true;
        }

        public PlayerDto(string id, string name)
            : this()
        {
            Id = id;
            Name = name;
        }
    }
}
