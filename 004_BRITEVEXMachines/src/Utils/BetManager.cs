/*
 * Holds a game's available bets, multipliers and line counts, the selected index into each, and
 * the total bet they multiply to. Subclasses fill the arrays in OnInitialize, and Initialize then
 * moves the selections back into the range the player's level allows. GetMaxBetIdx and
 * GetMaxMultiplierIdx set the upper limits by scanning the level-sorted arrays against the session
 * user's level, caching the result per level. Setters raise their feature's event, which the
 * constructor chains into TotalBetChanged.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines
{
	public class Bet : IBetFeature
	{
		public int Id { get; set; }
		public int LevelId { get; set; }
		public double Value;
	}

	public class Multiplier : IBetFeature
	{
		public int Id { get; set; }
		public int LevelId { get; set; }
		public int Value;
	}

	public abstract partial class BetManager
	{
		private readonly GameSession _gameSession;
		/// <summary>
		/// Starting at -1 makes the first GetMaxBetIdx and GetMaxMultiplierIdx calls compute an
		/// index instead of returning a cached one.
		/// </summary>
		private int _lastLevelForBet;
		private int _lastLevelForMultiplier;
		private int _maxBetIdx;
		private int _maxMultiplierIdx;
		/// <summary>
		/// Extra bet steps allowed above the level limit.
		/// </summary>
		private int _maxBetGrade;
		public Features SupportedFeatures;

		#region Events
		/// <summary>
		/// Arg1: Lines count<br/>
		///	Arg2: Silent action (don't start spin when pressed for example)
		/// </summary>
		public event Action<int, bool> LinesChanged = delegate { };
		public event Action<Bet> BetChanged = delegate { };
		public event Action<Multiplier> MultiplierChanged = delegate { };
		public event Action TotalBetChanged = delegate { };
		#endregion

		#region General properties
		public int[] Lines { get; protected set; }
		public int CurrentBetIndex { get; protected set; }
		public int CurrentMultiplierIndex { get; protected set; }
		public int CurrentLinesIndex { get; protected set; }

		public int MaxLines => Lines[Lines.Length - 1];
		public Bet MaxBet => BetsFeatures[GetMaxBetIdx()];
		public int CurrentLines => Lines[CurrentLinesIndex];
		public virtual Bet CurrentBet => BetsFeatures[CurrentBetIndex];
		public Multiplier MaxMultiplier => MultipliersFeatures[GetMaxMultiplierIdx()];
		public virtual Multiplier CurrentMultiplier => MultipliersFeatures[CurrentMultiplierIndex];
		/// <summary>
		/// E.g. bet 0.5 × 20 lines × multiplier 2 = 20.
		/// </summary>
		public double TotalBet => CurrentBet.Value * CurrentLines * CurrentMultiplier.Value;
		public double MaxTotalBet => GetMaxTotalBet();
		public double MinTotalBet => GetMinTotalBet();

		public BetsFeaturesMode BetsFeaturesMode { get; private set; }
		#endregion

		protected BetManager(GameSession gameSession)
		{
			_gameSession = gameSession;
			_lastLevelForBet = -1;
			_lastLevelForMultiplier = -1;
			BetsFeaturesMode = BetsFeaturesMode.Available;
			// The events start as empty delegates, so they can be raised with no subscribers; each
			// feature event is forwarded to TotalBetChanged.
			LinesChanged += (lines, silent) => TotalBetChanged();
			BetChanged += bet => TotalBetChanged();
			MultiplierChanged += multiplier => TotalBetChanged();
		}

		public void SetBetsFeaturesMode(BetsFeaturesMode mode)
		{
			BetsFeaturesMode = mode;
			// Switching back to Available pulls a bet above the level cap down to it and raises
			// BetChanged; other modes leave the index alone.
			if (mode == BetsFeaturesMode.Available && BetsFeatures != null && CurrentBetIndex > GetMaxBetIdx())
			{
				CurrentBetIndex = GetMaxBetIdx();
				BetChanged(CurrentBet);
			}
		}

		public virtual void Initialize(StartGameResponseEx response, int gameId)
		{
			// Read before the first GetMaxBetIdx call, whose cached cap includes it.
			_maxBetGrade = _gameSession.Games.GetById(gameId).IncreaseMaxBetGrade;

			OnInitialize(response);

			if (BetsFeatures != null && CurrentBetIndex < BetsFeatures.Length)
			{
				// The 0.00001f tolerance stops rounding noise in double values from triggering
				// either adjustment.
				if (BetsFeatures[CurrentBetIndex].Value - MaxBet.Value > 0.00001f) // we can't set bet that high for current level so adjust it to max 
				{
					CurrentBetIndex = Math.Min(CurrentBetIndex, GetMaxBetIdx());
				}
				else if (BetsFeatures[0].Value - BetsFeatures[CurrentBetIndex].Value > 0.00001f) // set min bet
				{
					CurrentBetIndex = 0;
				}
			}	
			if (MultipliersFeatures != null && CurrentMultiplierIndex < MultipliersFeatures.Length)
			{
				if (MultipliersFeatures[CurrentMultiplierIndex].Value > MaxMultiplier.Value) // we can't set multiplier that high for current level so adjust it to max
				{
					CurrentMultiplierIndex = Math.Min(CurrentMultiplierIndex, GetMaxMultiplierIdx());
				}
				else if (MultipliersFeatures[CurrentMultiplierIndex].Value < MultipliersFeatures[0].Value) // set min multiplier
				{
					CurrentMultiplierIndex = 0;
				}
			}
		}

		protected abstract void OnInitialize(StartGameResponseEx response);

		#region Math API

		public void ConfigureLines(int step)
		{
			var max = MaxLines;
			// Builds multiples of step up to the current MaxLines, so Lines must already be set;
			// MaxLines 25 with step 10 gives [10, 20].
			ConfigureLines(Enumerable.Range(1, max / step).Select(l => l * step).ToArray());
		}

		public void ConfigureLines(int[] lines)
		{
			// Read before Lines is replaced, so the old count maps onto the nearest entry of the
			// new array.
			var currentLines = CurrentLines;
			Lines = lines;
			CurrentLinesIndex = GetLineIdx(currentLines);
			LinesChanged(CurrentLines, true);
		}

		public void IncreaseLines()
		{
			++CurrentLinesIndex;
			if (CurrentLinesIndex > Lines.Length - 1)
			{
				CurrentLinesIndex = 0;
			}
			LinesChanged(CurrentLines, false);
		}

		public void DecreaseLines()
		{
			--CurrentLinesIndex;
			if (CurrentLinesIndex < 0)
			{
				CurrentLinesIndex = Lines.Length - 1;
			}
			LinesChanged(CurrentLines, false);
		}

		public void SetLines(int lines, bool silent = false)
		{
			CurrentLinesIndex = GetLineIdx(lines);
			LinesChanged(CurrentLines, silent);
		}

		public virtual void IncreaseBet()
		{
			++CurrentBetIndex;
			// The wrap point is the level cap from GetMaxBetIdx, not the array end.
			if (CurrentBetIndex > GetMaxBetIdx())
			{
				CurrentBetIndex = 0;
			}
			BetChanged(CurrentBet);
		}

		public virtual void DecreaseBet()
		{
			--CurrentBetIndex;
			if (CurrentBetIndex < 0)
			{
				CurrentBetIndex = GetMaxBetIdx();
			}
			BetChanged(CurrentBet);
		}

		public virtual void IncreaseMultiplier()
		{
			++CurrentMultiplierIndex;
			if (CurrentMultiplierIndex > GetMaxMultiplierIdx())
			{
				CurrentMultiplierIndex = 0;
			}
			MultiplierChanged(CurrentMultiplier);
		}

		public virtual void DecreaseMultiplier()
		{
			--CurrentMultiplierIndex;
			if (CurrentMultiplierIndex < 0)
			{
				CurrentMultiplierIndex = GetMaxMultiplierIdx();
			}
			MultiplierChanged(CurrentMultiplier);
		}

		public virtual void SetMaxBet()
		{
			CurrentBetIndex = GetMaxBetIdx();
			BetChanged(CurrentBet);
		}

		public virtual void SetMinBet()
		{
			CurrentBetIndex = 0;
			BetChanged(CurrentBet);
		}

		public virtual void SetBet(int betId)
		{
			// An id that isn't found, or that lies beyond the level while in Available mode, keeps
			// the current index.
			CurrentBetIndex = GetFeatureIndexById(BetsFeatures, betId, CurrentBetIndex);
			BetChanged(CurrentBet);
		}

		public void SetMaxLines(bool silent = false)
		{
			CurrentLinesIndex = Lines.Length - 1;
			LinesChanged(CurrentLines, silent);
		}

		public void SetMinLines()
		{
			CurrentLinesIndex = 0;
			LinesChanged(CurrentLines, false);
		}

		public virtual void SetMaxMultiplier()
		{
			CurrentMultiplierIndex = GetMaxMultiplierIdx();
			MultiplierChanged(CurrentMultiplier);
		}

		public virtual void SetMinMultiplier()
		{
			CurrentMultiplierIndex = 0;
			MultiplierChanged(CurrentMultiplier);
		}

		public virtual void SetMultiplier(int betId)
		{
			CurrentMultiplierIndex = GetFeatureIndexById(MultipliersFeatures, betId, CurrentMultiplierIndex);
			MultiplierChanged(CurrentMultiplier);
		}

		public void SetMaxTotalBet(bool silent = false)
		{
			// Only the lines change honours silent.
			if (SupportedFeatures.HasFlag(Features.Lines))
			{
				SetMaxLines(silent);
			}
			if (SupportedFeatures.HasFlag(Features.Bet))
			{
				SetMaxBet();
			}
			if (SupportedFeatures.HasFlag(Features.Multiplier))
			{
				SetMaxMultiplier();
			}
		}
		#endregion

		#region Helper methods
		private double GetMaxTotalBet()
		{
			double totalBet = 1;
			// Unsupported features count at their current value, e.g. Lines unsupported at 10, max
			// bet 2, max multiplier 3 → 60.
			totalBet *= SupportedFeatures.HasFlag(Features.Lines) ? MaxLines : CurrentLines;
			totalBet *= SupportedFeatures.HasFlag(Features.Bet) ? MaxBet.Value : CurrentBet.Value;
			totalBet *= SupportedFeatures.HasFlag(Features.Multiplier) ? MaxMultiplier.Value : CurrentMultiplier.Value;
			return totalBet;
		}

		private double GetMinTotalBet()
		{
			double totalBet = 1;
			totalBet *= SupportedFeatures.HasFlag(Features.Lines) ? Lines[0] : CurrentLines;
			totalBet *= SupportedFeatures.HasFlag(Features.Bet) ? BetsFeatures[0].Value : CurrentBet.Value;
			totalBet *= SupportedFeatures.HasFlag(Features.Multiplier) ? MultipliersFeatures[0].Value : CurrentMultiplier.Value;
			return totalBet;
		}

		private int GetMaxFeatureIndex(IBetFeature[] features)
		{
			// Expects features sorted by LevelId ascending and returns the index before the first
			// locked entry. Example: levels [1,1,3,5] with user level 2 → 1. Returns 0 even when
			// the first entry is locked, and the last index when none is.
			var level = _gameSession.UserInfo.level;
			for (int i = 0; i < features.Length; i++)
			{
				var f = features[i];
				if (f.LevelId > level)
				{
					return Math.Max(0, i - 1);
				}
			}
			return Math.Max(0, features.Length - 1);
		}

		private int GetFeatureIndexById(IBetFeature[] features, int id, int @default)
		{
			var level = _gameSession.UserInfo.level;
			for (int i = 0; i < features.Length; i++)
			{
				var f = features[i];
				// In modes other than Available the whole array is searched.
				if (f.LevelId > level && BetsFeaturesMode == BetsFeaturesMode.Available)
				{
					break;
				}
				if (f.Id == id)
				{
					return i;
				}
			}
			return @default;
		}

		protected virtual int GetMaxBetIdx()
		{
			// Recomputed only when the user level changes; a cap index of 1 with grade 1 on four
			// bets gives min(2, 3) = 2.
			if (_gameSession.UserInfo.level != _lastLevelForBet)
			{
				_maxBetIdx = GetMaxFeatureIndex(BetsFeatures);
				_maxBetIdx = Math.Min(_maxBetIdx + _maxBetGrade, BetsFeatures.Length - 1);
				_lastLevelForBet = _gameSession.UserInfo.level;
			}
			return _maxBetIdx;
		}

		protected virtual int GetMaxMultiplierIdx()
		{
			if (_gameSession.UserInfo.level != _lastLevelForMultiplier)
			{
				_maxMultiplierIdx = GetMaxFeatureIndex(MultipliersFeatures);
				_lastLevelForMultiplier = _gameSession.UserInfo.level;
			}
			return _maxMultiplierIdx;
		}

		protected int GetLineIdx(int lines)
		{
			var idx = Array.BinarySearch(Lines, lines);
			if (idx >= 0)
			{
				return idx;
			}
			
			var actualIdx = ~idx; // no such line so find nearest
			if (actualIdx > Lines.Length - 1)
			{
				return Lines.Length - 1;
			}
			return actualIdx;
		}
		#endregion
	}
}
