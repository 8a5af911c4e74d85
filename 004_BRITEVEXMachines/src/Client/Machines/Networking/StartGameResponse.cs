/*
 * Defines the client response models that the Nre and Ore providers fill, with extension helpers
 * over them. RawResponse keeps the server object a provider converted, and AsNre and AsOre cast it
 * back, so each must be called only on responses from the matching protocol. StartGameResponseEx
 * derives from SpinResponseEx, so a start game can be handled wherever a spin is, and the helpers
 * rebuild a spin-shaped raw response for it.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Networking.Model
{
    /// <summary>
    /// One model for all three Don steps; the Start, Collect and Restored flags tell which step
    /// produced it, and fields a step does not send keep their defaults.
    /// </summary>
    public class MultiplyWinResponse
    {
        public int[] CardsArray;
        public double Balance;
        public int[] Multipliers;
        public int GameType;

        public bool Restored;		// bool, in own responses at restore
        public bool Start;			// for start
        public bool Collect;		// for collect
    }

    public static class ModelExtensions
    {
        /// <summary>
        /// Returns the converted value of the first non-null entry whose name matches exactly, or
        /// default(T) when Values is null or nothing matches; e.g. an entry named count holding 3
        /// returns convert(3).
        /// </summary>
        public static T GetFeatureStateValue<T>(this NreFeatureState featureState, string name, System.Func<object, T> convert)
        {
            if (featureState.Values == null)
                return default(T);

            foreach (var item in featureState.Values)
            {
                if (item != null && item.name == name)
                    return convert(item.value);
            }

            return default(T);
        }

        //NreSpinResponse
        public static NreSpinResponse AsNre(this SpinResponseEx @this)
        {
            if (@this is StartGameResponseEx)
            {
                var startGame = (NreStartGameResponse)@this.RawResponse;
                return new NreSpinResponse
                {
                    spinResult = startGame.lastSpinResult,
                    userStatus = startGame.userStatus,
                    userLevel = startGame.userLevel
                };
            }

            return (NreSpinResponse)@this.RawResponse;
        }

        /// <summary>
        /// Direct cast; throws InvalidCastException when the raw response is not an
        /// NreStartGameResponse.
        /// </summary>
        public static NreStartGameResponse AsNre(this StartGameResponseEx @this)
        {
            return (NreStartGameResponse) @this.RawResponse;
        }

        //SpinResponse
        public static BRITEVEX.Shared.API.Model.Game.SpinResponse AsOre(this SpinResponseEx @this)
        {
            if (@this is StartGameResponseEx)
            {
                var startGame = (BRITEVEX.Shared.API.Model.Game.StartGameResponse)@this.RawResponse;
                return new BRITEVEX.Shared.API.Model.Game.SpinResponse
                {
                    user_bet = startGame.user_bet
                };
            }
            return (BRITEVEX.Shared.API.Model.Game.SpinResponse)@this.RawResponse;
        }

        public static BRITEVEX.Shared.API.Model.Game.StartGameResponse AsOre(this StartGameResponseEx @this)
        {
            return (BRITEVEX.Shared.API.Model.Game.StartGameResponse)@this.RawResponse;
        }	

        /// <summary>
        /// Looks at win lines of exactly 5 positions with a positive win, highest win first. It
        /// reads each position p as reel p % 5 and row p / 5, matching row-by-row positions on 5
        /// reels, drops wild icon ids and returns the first id left. It returns -1 when no line
        /// qualifies or every qualifying line is all wilds; e.g. a line of two wilds then three 7s
        /// returns 7.
        /// </summary>
        public static int FiveInRowIconId(this SpinResponseEx response, List<int> wildIcons)
        {
            if (response.WinLines.Count > 0)
            {
                var lines = response.WinLines
                    .Where(p => p.IconsIndexes.Count == 5 && p.WinAmount > 0)
                    .OrderByDescending(p => p.WinAmount);

                foreach (var line in lines)
                {
                    var indexes = line.IconsIndexes;

                    // Except also removes duplicates but keeps first-occurrence order, so list[0]
                    // is the first non-wild icon in the line's position order.
                    var list = indexes.Select(p => response.ViewReels[p % 5][p / 5]).Except(wildIcons).ToList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }
            }

            return -1;
        }
    }

    /// <summary>
    /// Filled from the spin result's bet and bet multiplier by the Nre spin provider.
    /// </summary>
    public class Bet
    {
        public int Lines;
        public int BetId;
        public double BetValue;
        public int MultiplierId;
        public int MultiplierValue;
    }

    public class SpinMiniGameWinResponse
    {
        public object RawResponse;
        public double[] PossibleWins;
        public ScatterFeature[] ScatterFeatures;
        public UserStatus UserStatus;

        /// <summary>
        /// Freespins amount for winning group of scatters in the next game
        /// </summary>
        public int WinFreeSpinsCount;

        /// <summary>
        /// Freespins multiplier for winning group of scatters in the next game
        /// </summary>
        public int WinFreeSpinsMultiplier;

        /// <summary>
        /// Whether the bonus game is won
        /// </summary>
        public bool BonusGameWon;

        /// <summary>
        /// Bonus game won from progressive bar, progressive prize pool size
        /// </summary>
        public double ProgressivePrizePool;

        /// <summary>
        /// Progressive multiplier for the next game
        /// </summary>
        public double ProgressiveMultiplier;

        public int TotalFreeSpinCount;

        public int FreeSpinModeId;

        public WinType WinType;

        /// <summary>
        /// Not assigned by the Nre mini-game win provider, so it is 0 for responses built there.
        /// </summary>
        public int WinBetMultiplier;
        public int Choose;

        public double InitialFsWinAmount;
    }

    public class ScatterFeature
    {
        public int Id;
        public int FreeSpins;
        public int BetMultiplier;
        public int FreeSpinsMultiplier;
        public double ProgressiveMultiplier;
        public bool Bonus;
        public ScatterFeaturePrize[] Prizes;
    }

    /// <summary>
    /// The Nre providers set Balance, Experience, PiggyBankBalance and, when the level is sent,
    /// Level and the two level thresholds; DonBalance and NextLevelReward are not set by them.
    /// </summary>
    public class UserStatus
    {
        public int Level;
        public double Balance;
        public double Experience;
        public long NextLevelExperience;
        public long PrevLevelExperience;
        public double PiggyBankBalance;
        public double DonBalance;
        public double NextLevelReward;
    }

    /// <summary>
    /// Filled from the server's level-up rewards by the Nre spin provider, which leaves ClubPoints
    /// at 0.
    /// </summary>
    public class Rewards
    {
        public double Coins;
        public int MaxBet;
        public int MaxMegaBonus;
        public int SpecialBonus;
        public double TrsPoints;
        public int ClubPoints;
    }

    /// <summary>
    /// Extends the engine's SpinResponse with every field the providers fill; IsBonus comes from
    /// the base type.
    /// </summary>
    public class SpinResponseEx : SpinResponse, ISpinResponse
    {
        public object RawResponse;
        public int TotalFreeSpins;
        public int GiftFreeSpins;
        public int TotalGiftFreeSpins;
        public double WinAmount;
        public double FreeSpinsAmount;
        public double InitialFsWinAmount;
        public bool IsMiniBonus;
        public int MinigameId;

        /// <summary>
        /// Big Slots bonus game
        /// Ore only
        /// </summary>
        public double MinigamePoolSize;

        /// <summary>
        /// Progressive freespins
        /// </summary>
        public double[] ScatterPayPrizes;
        public int LastScatterChoose;


        public string ScatterType;
        public string PayingScatterType;
        public int FreeSpinsMultiplier;
        public int IncreasingFreeSpinMultiplier;
        public int BonusChoosenRoom; // Castle Bonus Game
        public int BonusNumber; // Castle And Area 52 DiceBonus, число бонуса на карусели, выпавшее на сервере перед сбором списка призов
        public int RespinCount;
        public object[] RestoredIconsIndexes;
        public bool IsCollapsing;public double CollapsingWinAmount;
        public NreCollapsedIcon[] PreviousCollapsedIcons;

        // Ore Exclusives
        /// <summary>
        /// Ore DB progressive data
        /// </summary>
        public NreProgressiveState[] ProgressiveStates;

        public DynamicIntProgressive DynamicIntProgressive;

        public NreSuperStacks[] SuperStacks;
        public NrePayTable[] PayTable;

        public Bet Bet;
        public UserStatus UserStatus;
        public Rewards LevelUpRewards;
        public bool IsForcedInApp;
        public WinType WinType;
        public MultiplyWinResponse MultiplyWin;
        public bool RandomWilds;
        public NreWildIconInfo WildIconInfo;
        public int FreeSpinModeId;
        public int SurpriseType;
        public NreFeaturesTrigger[] FeaturesTrigger;
        public NreFeatureState[] FeatureStates;
        public bool RandomFreeSpins;
        public bool Scatter;
        /// <summary>
        /// Alias of the base IsBonus, so setting either changes both.
        /// </summary>
        public bool Bonus { get { return IsBonus; } set { IsBonus = value; } }
        public int FreeSpinsWon;
        public double InitialReSpinWinAmount;
        /// <summary>
        /// Built by the Nre spin provider from ViewReels, one entry per visible icon.
        /// </summary>
        public IReadOnlyList<ReelLinePositionIconInfo> Icons;
        public ISpinModel Spin;
        public IRespinModel Respin;
        public IProgressiveModel Progressive;
        public IStickyIconsModel StickyIcons;
        public ICombinationModel Combination;
        public IJackpotModel Jackpot;
        public IAllWinModel AllWins;
        /// <summary>
        /// Created with the response, so it is never null unless replaced.
        /// </summary>
        public Features Features = new Features();

        /// <summary>
        /// Explicit interface members return the public fields at call time, so values assigned
        /// later are seen through ISpinResponse.
        /// </summary>
        ISpinModel ISpinResponse.Spin { get { return Spin; } }
        IAllWinModel ISpinResponse.AllWins { get { return AllWins; } }
        IRespinModel ISpinResponse.Respin { get { return Respin; } }
        IStickyIconsModel ISpinResponse.StickyIcons { get { return StickyIcons; } }
        IProgressiveModel ISpinResponse.Progressive { get { return Progressive; } }

        public BRITEVEX.GameSharing.API.Model.ShareTokenProvider ShareTokens;
    }

    /// <summary>
    /// Config and scatter-bucks arrays start empty, so the lookups below work even before a
    /// provider assigns them.
    /// </summary>
    public class StartGameResponseEx : SpinResponseEx
    {
        public List<List<int>> FreeSpinsReels;
        public List<List<int>> InitialReels;
        public List<List<int>> SpinedReels;
        public double ExperienceMultiplier;
        public bool IsReplayBonusDrop;
        public NreFeaturesTrigger[] ConfigTriggers;
        public ScatterBucksReelInfo[] ScatterBucksReelInfos = new ScatterBucksReelInfo[0];

        public StartGameConfig[] StartGameConfigs = new StartGameConfig[0];

        public BRITEVEX.GameNRE.Model.NreClientConfig.NreStartGameClientConfig ClientConfig;

        /// <summary>
        /// Exact, case-sensitive match on FeatureType; empty array when none match.
        /// </summary>
        public StartGameConfig[] GetStartGameConfigsByName(string configName)
        {
            return StartGameConfigs.Where(c => c.FeatureType == configName).ToArray();
        }

        /// <summary>
        /// First config with the id, or null when there is none.
        /// </summary>
        public StartGameConfig GetStartGameConfigById(int configId)
        {
            return StartGameConfigs.FirstOrDefault(c => c.Id == configId);
        }
    }
}
