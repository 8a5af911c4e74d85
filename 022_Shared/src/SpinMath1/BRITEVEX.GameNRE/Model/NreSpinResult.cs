/*
 * Outcome of one spin: visible reels, win lines, win amounts, free-spin and respin counters, bet
 * details and feature data. GameResponseDto reads totalBet, bet, betMultiplier and
 * gameFeaturesInfo from it, and NreGameApi.Spin writes clientGuid after the reply arrives.
 */
using System.Collections.Generic;

namespace BRITEVEX.GameNRE.Model
{
    public class NreSpinResult
    {
        public NreWinLine[] winLines;
        public int[][] viewReels;
        public object[] restoredIconsIndexes;
        public double winAmount;
        public int totalFreeSpins;
        public int totalFreeSpinSessions;
        public int accumulatedFreeSpinAmount;
        public int bonusChoosenRoom;
        public double freeSpinsAmount;
        public double freeSpinsBonusWin;
        public double initialFsWinAmount;
        public double initialReSpinWinAmount;
        public double accumulatedWinAmount;
        public int freeSpins;
        public int giftFreeSpins;
        public int freeSpinsMultiplier;
        public double giftFreeSpinsWin;
        public double freeSpinsDuringGiftFreeSpinsWin;
        public int freeSpinsDuringGiftFreeSpinsCount;
        public int previousTotalGiftSpins;
        public int linesCount;
        public bool bonus;
        public bool scatter;
        public bool randomFreeSpins;
        /// <summary>
        /// Copied by reference into BetInfoDto.Bet when a GameResponseDto is built.
        /// </summary>
        public NreBet bet;
        public string scatterType;
        public string payingScatterType;
        public bool nextSpinWillBeGift;
        public bool randomWilds;
        public int increasingFreeSpinMultiplier;
        /// <summary>
        /// Becomes BetInfoDto.Multiplier, copied by reference in the same way.
        /// </summary>
        public NreBet betMultiplier;
        // JSON key chosen
        public NreGameFeaturesInfo gameFeaturesInfo;
        public int minigameId;
        public double minigamePoolSize;
        public int reSpinCount;
        public bool collapsing;
        public double collapsingWinAmount;
        public int freeSpinModeId;
        public int surpriseType;
        public double randomEventMultiplier;
        public double randomCoinsWin;
        public NreCollapsedIcon[] previousCollapsedIcons;
        public NreProgressiveState[] progressiveStates;
        public NreSuperStacks[] superStacks;
        public NreWildIconInfo wildIconInfo;
        public int lastScatterChoose;
        public NreFeaturesTrigger[] features;
        public NreFeatureState[] featureStates;
        public List<List<int>> extraIconsStatus;

        public int[] gameFieldsIds;

        /// <summary>
        /// Copied by value into BetInfoDto.TotalBet.
        /// </summary>
        public double totalBet;
        /// <summary>
        /// NreGameApi.Spin overwrites this with the string form of the Guid it generated for the
        /// request, replacing any value the server sent.
        /// </summary>
        public string clientGuid;
    }
}
