// Stand-in for the game's servers, the lobby's machine list (lobby/gamesInfo): one record a machine of the server's
// catalog (the machines the client's SlotFactory names), in the lobby's order, with the level that opens it and the
// remote bundle the client downloads for it (resource file and version).
using System;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int DefaultRoom = 1;
        public const string MachineVersion = "1.0.0";

        // The machines' ids as the client's SlotFactory names them.
        public static readonly int[] Machines = new[] { 1, 2, 3, 7, 8, 10, 11, 12, 14, 15 }
            .Concat(Enumerable.Range(17, 7)).Concat(Enumerable.Range(25, 26))
            .Concat(Enumerable.Range(254, 3)).Concat(Enumerable.Range(261, 5)).Concat(Enumerable.Range(268, 3))
            .Concat(Enumerable.Range(274, 6)).Concat(Enumerable.Range(282, 3)).Concat(Enumerable.Range(288, 6))
            .Concat(Enumerable.Range(295, 38)).Concat(Enumerable.Range(334, 8))
            .ToArray();

        // The first three machines are open from level 1, each next one a level later.
        public static int MachineLevel(int position)
        {
            return Math.Max(1, position - 2);
        }

        public static string MachineResourceFile(int gameId)
        {
            return "machines/machine_" + gameId + ".zip";
        }

        private string GamesInfo()
        {
            return CommonResult(Machines.Select((id, i) => new
            {
                generic_game_type_id = id,
                game_type_id = id,
                game_type_name = "Machine " + id,
                game_desc = "Machine " + id,
                game_position = i + 1,
                room_type = DefaultRoom,
                is_open_by_level = 1,
                level_type = MachineLevel(i + 1),
                featured_level = MachineLevel(i + 1),
                game_engine = 1,
                default_lines_count = 20,
                default_bet_value_id = 0,
                is_gift_allowed = true,
                min_app_version = MinimalAppVersion,
                icon_version = MachineVersion,
                game_type_resource_file = MachineResourceFile(id),
                game_version = MachineVersion
            }).ToArray());
        }
    }
}
