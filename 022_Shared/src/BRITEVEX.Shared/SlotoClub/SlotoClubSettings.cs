/*
 * Static lookup tables for club messages, pass statuses, arena rules and benefits, plus
 * per-instance tooltip state that decides when point milestones trigger extra messages.
 * SetConfigData must run first: it supplies the two threshold arrays and the hidden-mode flag, and
 * the arrays are null until then. The SetCurrent methods place each "next threshold" cursor just
 * above a starting point value. The IsNeedShow...Message methods compare later values against that
 * cursor and advance it one step per hit. IsNeedShowTooltipMessage filters messages by type when
 * tooltips are in hidden mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub
{
	public class SlotoClubSettings
	{
		/// <summary>
		/// Turns each of the four pass status codes into the message type raised for it; these are
		/// the same four types listed in ClubStatusMessages.
		/// </summary>
		public static readonly Dictionary<string, SlotoClubMessageType> StatusMessagesMap = new Dictionary<string, SlotoClubMessageType>
		{
			{ SlotoClubPassStatus.Achieved, SlotoClubMessageType.Achieved },
			{ SlotoClubPassStatus.Expired, SlotoClubMessageType.Expired },
			{ SlotoClubPassStatus.ExpiredLastPass, SlotoClubMessageType.ExpiredLastPass },
			{ SlotoClubPassStatus.AchievedLastPass, SlotoClubMessageType.AchievedLastPass },
		};

		/// <summary>
		/// The four status codes in a fixed sequence, with expired-last-pass first and
		/// achieved-last-pass last.
		/// </summary>
		public static readonly string[] SlotoClubPassEventsOrder =
		{
			SlotoClubPassStatus.ExpiredLastPass,
			SlotoClubPassStatus.Expired,
			SlotoClubPassStatus.Achieved,
			SlotoClubPassStatus.AchievedLastPass
		};

		/// <summary>
		/// The raffle gain type is in this set and also in the particle and additional-info sets,
		/// so it gets all three treatments.
		/// </summary>
		public static readonly HashSet<SlotoClubMessageType> MessagesWithCoinsAnimation = new HashSet<SlotoClubMessageType>
		{
			SlotoClubMessageType.GainedClubPoints,
			SlotoClubMessageType.GainedRaffleClubPoints,
			SlotoClubMessageType.GainedClubPointsWithEarnedCoins,
			SlotoClubMessageType.GainedClubPointsForSpins
		};

        public static readonly HashSet<SlotoClubMessageType> MessagesWithHappinessParticles = new HashSet<SlotoClubMessageType>
        {
            SlotoClubMessageType.GainedRaffleClubPoints
        };

        public static readonly HashSet<SlotoClubMessageType> MessagesWithoutProgressUpdate = new HashSet<SlotoClubMessageType>
		{
			SlotoClubMessageType.GoalClubPoints,
			SlotoClubMessageType.EarnedCoins,
			SlotoClubMessageType.Achieved,
			SlotoClubMessageType.Expired,
			SlotoClubMessageType.AchievedLastPass,
			SlotoClubMessageType.ExpiredLastPass
		};

		public static readonly HashSet<SlotoClubMessageType> MessagesWithAdditionalInfo = new HashSet<SlotoClubMessageType>
		{
			SlotoClubMessageType.GainedClubPointsForSpins,
			SlotoClubMessageType.GainedRaffleClubPoints
		};

		/// <summary>
		/// In hidden mode, IsNeedShowTooltipMessage lets through only these types and the
		/// ClubStatusMessages types.
		/// </summary>
		public static readonly HashSet<SlotoClubMessageType> AllowedMessagesInTooltipHiddenMode = new HashSet<SlotoClubMessageType>
		{
			SlotoClubMessageType.GoalClubPoints,
			SlotoClubMessageType.EarnedCoins,
			SlotoClubMessageType.GainedClubPointsForSpins,
		};

		/// <summary>
		/// IsNeedShowTooltipMessage always lets these through, even in hidden mode.
		/// </summary>
		public static readonly HashSet<SlotoClubMessageType> ClubStatusMessages = new HashSet<SlotoClubMessageType>
		{
			SlotoClubMessageType.Achieved,
			SlotoClubMessageType.AchievedLastPass,
			SlotoClubMessageType.Expired,
			SlotoClubMessageType.ExpiredLastPass
		};

		public static readonly HashSet<SlotoClubBonusBenefitsType> ClubArenaBonusBenefits = new HashSet<SlotoClubBonusBenefitsType>
		{
			SlotoClubBonusBenefitsType.DoubleXp,
			SlotoClubBonusBenefitsType.SpecialBonus,
			SlotoClubBonusBenefitsType.CashBack,
			SlotoClubBonusBenefitsType.SlotoCards,
			SlotoClubBonusBenefitsType.ExclusivePaymentPage
		};

		public static readonly HashSet<SlotoClubArenaRulesType> ClubArenaRules = new HashSet<SlotoClubArenaRulesType>
		{
			SlotoClubArenaRulesType.Spin,
			SlotoClubArenaRulesType.LevelUp,
			SlotoClubArenaRulesType.RaffleLevelUp,
			SlotoClubArenaRulesType.JackpotStage,
			SlotoClubArenaRulesType.LottoBonus,
			SlotoClubArenaRulesType.MegaBonus,
			SlotoClubArenaRulesType.LottoBonusPremium,
			SlotoClubArenaRulesType.StoreBonus,
			SlotoClubArenaRulesType.SpecialBonus,
			SlotoClubArenaRulesType.GoldenSpin,
			SlotoClubArenaRulesType.PurchasePiggyBank,
			SlotoClubArenaRulesType.PurchaseWedgeBonanza,
			SlotoClubArenaRulesType.PurchaseLevelBlast,
			SlotoClubArenaRulesType.PurchaseDice,
			SlotoClubArenaRulesType.TopWin,
			SlotoClubArenaRulesType.JackpotWin,
		};

		/// <summary>
		/// Every entry here also appears in ClubArenaRules: nine of its sixteen rules.
		/// </summary>
		public static readonly HashSet<SlotoClubArenaRulesType> ClubArenaScrollRules = new HashSet<SlotoClubArenaRulesType>
		{
			SlotoClubArenaRulesType.Spin,
			SlotoClubArenaRulesType.RaffleLevelUp,
			SlotoClubArenaRulesType.SpecialBonus,
			SlotoClubArenaRulesType.StoreBonus,
			SlotoClubArenaRulesType.JackpotStage,
			SlotoClubArenaRulesType.LottoBonus,
			SlotoClubArenaRulesType.MegaBonus,
			SlotoClubArenaRulesType.TopWin,
			SlotoClubArenaRulesType.JackpotWin
		};

		public static readonly HashSet<SlotoClubMachineBenefitType> ClubMachineBenefit = new HashSet<SlotoClubMachineBenefitType>
		{
			SlotoClubMachineBenefitType.ExclusiveGameGoldKnox,
			SlotoClubMachineBenefitType.LinkedJackpot,
			SlotoClubMachineBenefitType.GameMania,
			SlotoClubMachineBenefitType.ExclusiveGameSinfulWins
		};

		/// <summary>
		/// Keys are SlotoClubRewardsType values. The collection initializer calls Add, so two equal
		/// keys would throw when the class is first initialized.
		/// </summary>
		public static readonly Dictionary<string, string> SlotoClubMessagesText = new Dictionary<string, string>
		{
			{ SlotoClubRewardsType.Spin, "FOR SPINS" },
			{ SlotoClubRewardsType.LevelUp, "FOR LEVEL UP" },
			{ SlotoClubRewardsType.LevelUpRaffle, "FOR LEVEL UP RAFFLE" },
			{ SlotoClubRewardsType.StoreBonus, "FOR STORE BONUS" },
			{ SlotoClubRewardsType.SpecialBonus, "FOR SPECIAL BONUS" },
			{ SlotoClubRewardsType.MegaBonus, "FOR MEGA BONUS" },
			{ SlotoClubRewardsType.LottoBonus, "FOR LOTTO BONUS" },
			{ SlotoClubRewardsType.LottoBonusPremium, "FOR PREMIUM LOTTO BONUS" },
			{ SlotoClubRewardsType.GoldenSpin, "FOR GOLDEN SPIN" },
			{ SlotoClubRewardsType.StarDice, "FOR STAR DICE" },
			{ SlotoClubRewardsType.LevelBlast, "FOR LEVEL BLAST" },
			{ SlotoClubRewardsType.MegaBonanza, "FOR MEGA BONANZA" },
			{ SlotoClubRewardsType.Piggy, "FOR PIGGY BANK" },
			{ SlotoClubRewardsType.Payment, "FOR PURCHASE" },
			{ SlotoClubRewardsType.JackpotStage, "FOR JACKPOT STAGE" },
			{ SlotoClubRewardsType.Jackpot, "FOR JACKPOT WIN" },
			{ SlotoClubRewardsType.TopWin, "FOR TOP WIN" },
			{ SlotoClubRewardsType.PointsAward, "AWARDED" },
		};

		public const int MinLinkedJackpotGamesForIndication = 2;

		/// <summary>
		/// Overwritten by SetConfigData. When true, both threshold checks return false without
		/// moving their cursors.
		/// </summary>
		public bool IsTooltipHiddenMode;

		/// <summary>
		/// The search takes the first entry above a value, which is the nearest threshold only if
		/// the entries ascend.
		/// </summary>
		private double[] _goalMessageScopes;
		/// <summary>
		/// Both the cursor and its index start at 0, so until a SetCurrent call finds a match, any
		/// non-negative value passes the check.
		/// </summary>
		private double _nextGoalMessageScope;
		private int _nextGoalMessageScopeIndex;

		private double[] _gainBonusModeMessageScopes;
		private double _nextGainBonusModeMessageScope;
		private int _nextGainBonusModeMessageScopeIndex;

		#region public methods

		/// <summary>
		/// Example with scopes {100, 250, 500} and value 180: the cursor becomes 250 at index 1. If
		/// no entry is above the value (say 600), the cursor and index keep their old values.
		/// </summary>
		public void SetCurrentGoalMessageScope(double clubPointValue)
		{
			for (var i = 0; i < _goalMessageScopes.Length; i++)
			{
				if (clubPointValue < _goalMessageScopes[i])
				{
					_nextGoalMessageScope = _goalMessageScopes[i];
					_nextGoalMessageScopeIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// With the cursor at 250 (index 1), a value of 260 returns true and moves the cursor to
		/// 500. A value of 600 with the cursor at 500 pushes the index past the end, so it wraps to
		/// 0 and the cursor drops back to 100. Only one step is taken per call, however many
		/// thresholds the value passed. The early return on an empty array keeps the wrap from
		/// reading index 0.
		/// </summary>
		public bool IsNeedShowGainClubPointsWithGoalMessage(double clubPointValue)
		{
			if (IsTooltipHiddenMode || _goalMessageScopes.Length == 0 || clubPointValue < _nextGoalMessageScope)
			{
				return false;
			}

			_nextGoalMessageScopeIndex++;

			if (_nextGoalMessageScopeIndex >= _goalMessageScopes.Length)
			{
				_nextGoalMessageScopeIndex = 0;
			}

			_nextGoalMessageScope = _goalMessageScopes[_nextGoalMessageScopeIndex];
			return true;
		}

		/// <summary>
		/// Same search as SetCurrentGoalMessageScope, run over the gain-bonus-mode thresholds and
		/// cursor.
		/// </summary>
		public void SetCurrentGainBonusModeMessageScope(double clubPointValue)
		{
			for (var i = 0; i < _gainBonusModeMessageScopes.Length; i++)
			{
				if (clubPointValue < _gainBonusModeMessageScopes[i])
				{
					_nextGainBonusModeMessageScope = _gainBonusModeMessageScopes[i];
					_nextGainBonusModeMessageScopeIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Same advance-and-wrap rule as the goal check, but on its own cursor, so the two message
		/// kinds progress independently.
		/// </summary>
		public bool IsNeedShowGainClubPointsWithCoinsMessage(double clubPointValue)
		{
			if (IsTooltipHiddenMode || _gainBonusModeMessageScopes.Length == 0 || clubPointValue < _nextGainBonusModeMessageScope)
			{
				return false;
			}

			_nextGainBonusModeMessageScopeIndex++;

			if (_nextGainBonusModeMessageScopeIndex >= _gainBonusModeMessageScopes.Length)
			{
				_nextGainBonusModeMessageScopeIndex = 0;
			}

			_nextGainBonusModeMessageScope = _gainBonusModeMessageScopes[_nextGainBonusModeMessageScopeIndex];
			return true;
		}

		public bool IsNeedShowTooltipMessage(ISlotoClubMessage message)
		{
			// Outside hidden mode every message passes. Reading Type means a null message throws.
			return !IsTooltipHiddenMode || ClubStatusMessages.Contains(message.Type) || AllowedMessagesInTooltipHiddenMode.Contains(message.Type);
		}

		public bool IsNeedShowMessage(ISlotoClubMessage message)
		{
			// Applies exactly the tooltip rule.
			return IsNeedShowTooltipMessage(message);
		}

		/// <summary>
		/// Replaces the arrays and the flag but leaves both cursors and indexes as they were. Only
		/// the SetCurrent calls align the cursors with new thresholds; an index past a shorter new
		/// array is reset to 0 by the next successful check.
		/// </summary>
		public void SetConfigData(SlotoClubTooltipConfigDto slotoClubTooltipConfigDto)
		{
			_goalMessageScopes = slotoClubTooltipConfigDto.goalMesageScope;
			_gainBonusModeMessageScopes = slotoClubTooltipConfigDto.gainBonusModeMesageScope;
			IsTooltipHiddenMode = slotoClubTooltipConfigDto.isTooltipHiddenMode;
		}

		#endregion
	}
}
