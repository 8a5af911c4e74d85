/*
 * Shared constants: an empty-id marker, the round count, and two round ids.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame34 {
    public class Const {
        public const int EmptyId = -1;
        public const int RoundCount = 3;
        public const int DoorsRoundId = 1;
        public const int RabbitRoundId = 2;
    }
}
