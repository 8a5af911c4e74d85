/*
 * Deserialized script for offline spins. It holds the bet, the player's starting status, a
 * randomize flag, the list of canned spin results and the direction in which win lines are read.
 * Each SpinResult keeps its reels as nested int lists, which GameModeConfigProvider rewrites with
 * ReelsProbe.ToLineReel right after loading.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.GameMode
{
    public class SpinGenerationConfig
    {
        public class Bet
        {
            public int id;
            public double value;
        }

        public class UserStatus
        {
            public double balance;
            public int level;
            public double experience;
            public long nextLvlXp;
            public long prevLvlXp;
        }

        public class SpinResult
        {
            public List<List<int>> reels;
            public WinType winType;
            public bool levelUp;
            public double levelUpReward;
        }

        public enum WinLinesDirection
        {
            LeftToRight,
            RightToLeft,
            Both
        }

        public SpinGenerationConfig.Bet bet;
        public SpinGenerationConfig.UserStatus initStatus;
        public bool randomize;
        public SpinGenerationConfig.SpinResult[] results;
        public WinLinesDirection winLinesDirection;
    }
}
