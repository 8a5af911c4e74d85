/*
 * String values for checkpoint win types. They cover coins, multipliers, free spins, mini and
 * bonus games, prize pools, reel changes, modes, average bet, collection reset, game fields,
 * progress moves and jackpot. Renaming a constant keeps its string, but editing a value changes
 * what any comparison against it will match.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Constants
{
    public static class OldCheckpointWinTypeConstants
    {
        public const string Coins = "COINS";
        public const string FsMultiplier = "FREE_SPINS_MULTIPLIER";
        public const string RegularMultiplier = "REGULAR_SPINS_MULTIPLIER";
        public const string FreeSpins = "FREE_SPINS";
        public const string StartMinigame = "START_MINI_GAME";
        public const string CollectPrizePool = "COLLECT_COINS_PRIZE_POOL";
        public const string FsReelChange = "FREE_SPIN_REEL_CHANGE";
        /// <summary>
        /// Combines the mini-game start and the prize pool collection in one value.
        /// </summary>
        public const string MinigameWithPrizePool = "START_MINI_GAME_AND_COLLECT_COINS_PRIZE_POOL";
        public const string StopProgressive = "STOP_PROGRESSIVE";
        public const string ChangeMode = "CHANGE_MODE";
        public const string RegularReelChange = "REGULAR_SPIN_REEL_CHANGE";
        public const string DefaultSpinReelChange = "DEFAULT_SPIN_REEL_CHANGE";
        public const string FsCollapsing = "FREE_SPINS_COLLAPSING";
        public const string StartBonus = "START_BONUS_GAME";
        public const string RandomCoins = "RANDOM_COINS";
        public const string CoinsMultiplie = "COINS_MULTIPLIER";
        /// <summary>
        /// BonusWithAverageBet is tied to the bonus game, while SetAverageBet below carries no
        /// bonus part.
        /// </summary>
        public const string BonusWithAverageBet = "SET_AVERAGE_BET_IN_BONUS_GAME";
        public const string ResetCollection = "RESET_COLLECTION";
        public const string BonusWithPrizePool = "START_BONUS_GAME_WITH_PRIZE_POOL";
        public const string SetAverageBet = "SET_AVERAGE_BET";
        public const string FsModeId = "FREE_SPINS_MODE_ID";
        public const string ScatterGameEvent = "SCATTER_GAME_EVENT";
        public const string AverageCoinsMultiplier = "AVERAGE_COINS_MULTIPLIER";
        public const string IncreaseFreeSpins = "INCREASE_FREE_SPINS";
        public const string ActiveGameFields = "ACTIVE_GAME_FIELDS";
        public const string ProgressMove = "PROGRESS_MOVE";
        /// <summary>
        /// Separate value from CollectPrizePool, naming the collection of parts of the pool.
        /// </summary>
        public const string PartialPrizePool = "COLLECT_PARTS_OF_PRIZE_POOL";
        public const string Jackpot = "JACKPOT";
    }
}
