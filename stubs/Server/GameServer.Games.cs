// Stand-in for the game's servers, the lobby's machine list (lobby/gamesInfo): one record a machine of the server's
// catalog (the machines the client's SlotFactory names), in the lobby's order, with its room, the level that opens it
// (or the tier, or the player's purchase of its unlock) and the remote bundle the client downloads for it (resource
// file and version). The classic room's machines open by the player's days (lobby/v4/SlotoClassicInfo).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int DefaultRoom = 1;
        public const int ClassicRoom = 3;
        // values chosen: no file of the sources gives them (the classic room's machines, how many of them a player
        // has at first and each next day, the level that opens them all; every tenth machine opens by tier from Silver)
        public const int ClassicMachinesCount = 8;
        public const int ClassicMachinesAtFirst = 2;
        public const int ClassicMachinesEachDay = 2;
        public const int ClassicRoomAllMachinesLevel = 10;
        public const int TierMachinesEvery = 10;
        public const int TierMachinesFromTier = 2;
        public const string MachineVersion = "1.0.0";

        // The machines' ids as the client's SlotFactory names them.
        public static readonly int[] Machines = new[] { 1, 2, 3, 7, 8, 10, 11, 12, 14, 15 }
            .Concat(Enumerable.Range(17, 7)).Concat(Enumerable.Range(25, 26))
            .Concat(Enumerable.Range(254, 3)).Concat(Enumerable.Range(261, 5)).Concat(Enumerable.Range(268, 3))
            .Concat(Enumerable.Range(274, 6)).Concat(Enumerable.Range(282, 3)).Concat(Enumerable.Range(288, 6))
            .Concat(Enumerable.Range(295, 38)).Concat(Enumerable.Range(334, 8))
            .ToArray();

        // The catalog's last machines are the classic room's.
        public static bool IsClassic(int gameId)
        {
            return Array.IndexOf(Machines, gameId) >= Machines.Length - ClassicMachinesCount;
        }

        // A machine of the main room past the first three can be unlocked by a purchase (payment page 3).
        public static bool IsPayToUnlock(int gameId)
        {
            var position = Array.IndexOf(Machines, gameId) + 1;
            return position > 3 && !IsClassic(gameId);
        }

        // The first three machines are open from level 1, each next one a level later.
        public static int MachineLevel(int position)
        {
            return Math.Max(1, position - 2);
        }

        // A classic machine opens from level 1 once the player has it (SlotoClassicInfo), else at the level that opens them all.
        private int LevelOf(Player player, int gameId, int position)
        {
            return !IsClassic(gameId) ? MachineLevel(position)
                : position - (Machines.Length - ClassicMachinesCount) <= ClassicMachinesGiven(player) ? 1 : ClassicRoomAllMachinesLevel;
        }

        private static bool OpensByTier(int gameId, int position)
        {
            return !IsClassic(gameId) && position % TierMachinesEvery == 0;
        }

        private int ClassicMachinesGiven(Player player)
        {
            var days = Math.Max(0, (int)(Clock() - player.RegisteredAt).TotalDays);
            return Math.Min(ClassicMachinesCount, ClassicMachinesAtFirst + days * ClassicMachinesEachDay);
        }

        public static string MachineResourceFile(int gameId)
        {
            return "machines/machine_" + gameId + ".zip";
        }

        private string GamesInfo(Player player)
        {
            return CommonResult(Machines.Select((id, i) => new
            {
                generic_game_type_id = id,
                game_type_id = id,
                game_type_name = "Machine " + id,
                game_desc = "Machine " + id,
                game_position = IsClassic(id) ? i + 1 - (Machines.Length - ClassicMachinesCount) : i + 1,
                room_type = IsClassic(id) ? ClassicRoom : DefaultRoom,
                is_open_by_level = 1,
                level_type = LevelOf(player, id, i + 1),
                featured_level = LevelOf(player, id, i + 1),
                is_open_by_tier = OpensByTier(id, i + 1) ? 1 : 0,
                minimum_required_tier = OpensByTier(id, i + 1) ? TierMachinesFromTier : 0,
                is_support_unlock_machine = IsPayToUnlock(id) ? 1 : 0,
                pay_to_unlock_status = player.UnlockedMachines.Contains(id) ? 1 : 0,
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

        // lobby/v4/SlotoClassicInfo: how many of the classic room's machines the player has (more each day since it
        // registered), and the intro popup until the lobby (not the classic room, noDialog) has been told of it once.
        private string SlotoClassicInfo(Player player, Dictionary<string, string> request)
        {
            var showIntro = !player.ClassicRoomIntroShown;
            if (Get(request, "noDialog") != "true")
            {
                player.ClassicRoomIntroShown = true;
            }
            return CommonResult(new
            {
                should_user_see_intro_popup = showIntro,
                machines_to_unlock_each_time = ClassicMachinesEachDay,
                unlocked_machines_count = ClassicMachinesGiven(player),
                sloto_classics_level_threshold = ClassicRoomAllMachinesLevel,
                need_to_show_sloto_classics_popup = false
            });
        }
    }
}
