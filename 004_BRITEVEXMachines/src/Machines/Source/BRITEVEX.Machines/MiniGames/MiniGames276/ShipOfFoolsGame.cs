/*
 * Runs a two-stage pick game. In the intro, one of four buttons sets the number of picks. Then an
 * album of 24 buttons is opened pick by pick, each revealing a win, extra picks (negative values)
 * or a jackpot. Picks, a history of opened buttons with their normalized values, and the jackpots
 * won are kept on the instance. The win, restore and lose builders share that state.
 * CreateRestoreMessage rebuilds it from saved server data and then renders through the same album
 * message used in live play. Big wins play one of three videos in shuffled order.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Infrastructure;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
	public class ShipOfFoolsGame : LoveBoatGameBase
	{
		/// <summary>
		/// CreateBigWinMessage adds 0 to 2 to this, so the three video screens follow two after the
		/// first round.
		/// </summary>
		public int FirstVideoRoundIndex { get { return FirstRoundIndex + 2; } }
		#region Constants

		private const string StrAllBtns = "ALLBTNS";
		private const string StrAllWins = "ALLWINS";
		private const string StrPicksLeft = "PICKSLEFT";
		private const string StrRestorePhotos = "RESTOREPHOTOS";
		private const string StrRestoreValues = "RESTOREVALUES";
		private const string StrRestoreEvents = "RESTOREEVENTS";
		private const string StrWinEvent = "WINEVENT";
		private const string StrPicksLeftShow = "PICKSLEFTSHOW";
		private const string StrLosePhotos = "LOSEPHOTOS";
		private const string StrLoseValues = "LOSEVALUES";
		private const string StrLoseEvents = "LOSEEVENTS";
		private const string StrTransitionState = "TRANSITIONSTATE";

		private const string StrPicksStatic = "picks_static";
		private const string StrWinStatic = "win_static";
		private const string StrSpecialWinStatic = "special_win_static";

		private const string StrDimmedPicks = "dimmed_picks";
		private const string StrDimmedWin = "dimmed_win";
		private const string StrDimmedSpecialWin = "dimmed_special_win";

		private const string StrPicks = "picks";
		private const string StrWin = "win";
		private const string StrSpecialWin = "special_win";

		private const string StrPhotoTemplate = "photo_{0}";

		#endregion

		/// <summary>
		/// The album sends "in" on its first build and "off" after that.
		/// </summary>
		private bool _wasTransitionPlayed;

		private readonly List<int> _allIntroRoundButtons;
		private readonly List<int> _allRegularRoundButtons;

		/// <summary>
		/// Maps each opened button index to its normalized value, where a negative value means
		/// extra picks. Restoring with duplicate choices makes Dictionary.Add throw.
		/// </summary>
		private readonly Dictionary<int, int> _history = new Dictionary<int, int>();
		/// <summary>
		/// Normalized jackpot values. A history entry whose value matches one of these is shown as
		/// a special win.
		/// </summary>
		private readonly List<int> _historyJackpots = new List<int>();
		private const int VideoCount = 3;
		/// <summary>
		/// Shuffled video offsets; it is refilled each time it runs empty.
		/// </summary>
		private Queue<int> _videoQueue;

		public ShipOfFoolsGame()
		{
			IsIntro = true;
			_wasTransitionPlayed = false;

			_allIntroRoundButtons = CreateButtonsIndexes(4);
			_allRegularRoundButtons = CreateButtonsIndexes(24);
		}

		public override void AddWinAmount(double amount)
		{
			CheckIfActive();

			base.AddWinAmount(amount);
		}

		public bool IsIntro;
		public int Picks;

		public Queue<IMessageCore> CloseMessageQueue = new Queue<IMessageCore>();

		public override NextRoundMessage CreateFirstRoundMessage()
		{
			CheckIfActive();

			IsIntro = true;

			var message = new RoundMessage
			{
				TotalWin = (int)TotalWinAmount,
				Picks = 1,
			};

			return new NextRoundMessage(FirstRoundIndex, message);
		}

		public override NextRoundMessage CreateRestoreMessage(CommonResponse bonusMessage)
		{
			object roomNumberObj;
			bonusMessage.additionalValues.TryGetValue("NUMBER_OF_ROOM", out roomNumberObj);
			// If the key is missing the object stays null, and Convert.ToInt32 turns null into
			// room 0.
			var roomNumber = System.Convert.ToInt32(roomNumberObj);

			var failsObj = bonusMessage.additionalValues["FAILS"] as IList<object>;
			// The fail count for this room is the starting pick budget, or 0 when the list is
			// missing or too short.
			Picks = failsObj != null && failsObj.Count > roomNumber
					? System.Convert.ToInt32(failsObj[roomNumber])
					: 0;


			if (bonusMessage.userChoices != null)
			{
				for (var i = 0; i < bonusMessage.userChoices.Length; i++)
				{
					// Choice i is paired with icon i and normalized.
					_history.Add(bonusMessage.userChoices[i], GetNormalLevelAmount(bonusMessage.icons[i]));
				}

				var restoreIcons = bonusMessage.additionalValues["RESTORE_ICONS"] as IEnumerable<object>;
				if (restoreIcons != null)
				{
					_historyJackpots.AddRange(restoreIcons
						.Select(j => GetNormalJackpot(System.Convert.ToInt32(j)))
						);
				}
				// One pick is spent per saved choice. Negative icons were extra picks, so
				// subtracting their sum adds them back. Example: 5 fails, 3 choices, icons {20,
				// -2, 10} gives 5 - 3 + 2 = 4.
				Picks -= bonusMessage.userChoices.Length;
				Picks -= bonusMessage.icons.Where(i => i < 0).Sum();
			}

			AddWinAmount(bonusMessage.amount);

			return CreateAlbumRoundMessage();
		}

		public NextRoundMessage CreateAlbumRoundMessage()
		{
			CheckIfActive();

			IsIntro = false;
			var message = new RoundMessage(
				MessageResult.ShipOfFoolsPrepareNormalPicks)
			{
				TotalWin = (int)TotalWinAmount,
				Picks = 50,
			};
			message.SetValue(StrPicksLeft, Picks);
			message.SetValue(StrTransitionState, _wasTransitionPlayed ? "off" : "in");

			message.SetValue(StrRestorePhotos, _history.Select(i => string.Format(StrPhotoTemplate, i.Key)));
			message.SetValue(StrRestoreValues, _history.Select(i => i.Value));
			// Event per history entry: a negative value gives "picks_static", a value found among
			// jackpots gives "special_win_static", and anything else gives "win_static".
			message.SetValue(StrRestoreEvents,
				_history.Select(item => item.Value < 0
										? StrPicksStatic
										: !_historyJackpots.Contains(item.Value)
												? StrWinStatic
												: StrSpecialWinStatic));

			_wasTransitionPlayed = true;

			return new NextRoundMessage(FirstRoundIndex + 1, message);
		}

		public IMessageCore CreateIntroWinMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			CheckIfActive();

			// The icon under the chosen intro button becomes the pick budget.
			Picks = bonusMessage.icons[localSelection.Index];
			var message = new RoundMessage(MessageResult.ShipOfFoolsNormalSelectedStaticPrepare)
			{
				SelectionArgs = localSelection,
				TotalWin = (int)TotalWinAmount
			};

			message.SetValue(StrAllBtns, _allIntroRoundButtons);
			message.SetValue(StrAllWins, bonusMessage.icons);

			return message;
		}

		public IMessageCore CreateWinMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			CheckIfActive();

			// The pick is spent before "PICKSLEFTSHOW" is set, and "PICKSLEFT" then adds any extra
			// picks. Example: with 4 picks and a levelAmount of -2, the show value is 3 and the
			// new count is 5.
			Picks--;
			var message = new RoundMessage(MessageResult.ShipOfFoolsNormalPickSelectedPrepare)
			{
				SelectionArgs = localSelection,
				TotalWin = (int)TotalWinAmount,
				SelectedValue = (int)GetNormalLevelAmount(bonusMessage.levelAmount),
			};

			message.SetValue(StrWinEvent, GetWinEvent(bonusMessage));
			message.SetValue(StrPicksLeftShow, Picks);
			message.SetValue(StrPicksLeft, ReCalcPicks(bonusMessage));

			// Recorded after the message is built. A button already in the history keeps its first
			// value.
			AddInHistory(bonusMessage, localSelection);

			return message;
		}

		public bool IsButtonClicked(int buttonIndex)
		{
			return _history.ContainsKey(buttonIndex);
		}

		private void AddInHistory(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			if (!_history.ContainsKey(localSelection.Index))
				_history.Add(localSelection.Index, (int)GetNormalLevelAmount(bonusMessage.levelAmount));
			if (bonusMessage.jackpot > 0)
				_historyJackpots.Add(GetNormalJackpot(bonusMessage.jackpot));
		}

		public NextRoundMessage CreateBigWinMessage(SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage
								 {
									 SelectionArgs = localSelection,
								 };

			IsVideoPlaying = true;

			return new NextRoundMessage(FirstVideoRoundIndex + GetNextVideoIndex(), message);
		}

		public IMessageCore CreateLoseMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(
				MessageResult.ShipOfFoolsNormalFailedFinal)
			{
				SelectionArgs = localSelection,
				TotalWin = (int)TotalWinAmount
			};

			// Buttons never opened. Their values come from icons indexed directly by button index.
			var notSelectedIndexes = _allRegularRoundButtons.Except(_history.Keys).ToList();

			message.SetValue(StrLosePhotos,
				notSelectedIndexes.Select(i => string.Format(StrPhotoTemplate, i)));

			message.SetValue(
				StrLoseValues,
				notSelectedIndexes.Select(id => GetNormalLevelAmount(bonusMessage.icons[id])));

			message.SetValue(
				StrLoseEvents,
				GetLoseEvents(
					bonusMessage.icons,
					notSelectedIndexes,
					bonusMessage.additionalIcons.Select(System.Convert.ToInt32)));

			return message;
		}
		/// <summary>
		/// Lazy: no message is created until the result is enumerated, and a count of 0 or less
		/// yields nothing.
		/// </summary>
		public IEnumerable<IMessageCore> CreateEmptyMessage(int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				yield return new RoundMessage { Result = MinigameEngine.Infrastructure.Messaging.MessageResult.NormalOpenSelect };
			}
		}

		public void SetRescueResult(CommonResponse bonusMessage)
		{
			CheckIfActive();

			// Any non-zero jackpot marks the pick as a win.
			LastPickResult = bonusMessage.jackpot == 0
						   ? PickResult.None
						   : PickResult.Win;
		}

		#region === UTILITY ===

		private string GetWinEvent(CommonResponse bonusMessage)
		{
			// Order matters: a negative amount always means picks, even if a jackpot is set.
			if (bonusMessage.levelAmount < 0) return StrPicks;
			if (bonusMessage.jackpot != 0) return StrSpecialWin;
			return StrWin;
		}

		private List<string> GetLoseEvents(int[] allValues, IEnumerable<int> notSelectedIndexes, IEnumerable<int> jackpots)
		{
			return notSelectedIndexes
				.Select(
					index => allValues[index] < 0
								 ? StrDimmedPicks
								 : jackpots.Contains(allValues[index])
									 ? StrDimmedSpecialWin
									 : StrDimmedWin
				).ToList();
		}

		private int ReCalcPicks(CommonResponse bonusMessage)
		{
			if (bonusMessage.levelAmount < 0)
				Picks -= (int)bonusMessage.levelAmount;
			return Picks;
		}

		protected double GetNormalLevelAmount(double levelAmount)
		{
			// Only positive amounts are divided by FreeSpinMultiplier. Zero and negative pick
			// counts pass through unchanged.
			return levelAmount > 0
					   ? levelAmount / FreeSpinMultiplier
					   : levelAmount;
		}

		protected int GetNormalLevelAmount(int levelAmount)
		{
			// Integer division truncates: 25 with a multiplier of 2 gives 12.
			return levelAmount > 0
					   ? levelAmount / FreeSpinMultiplier
					   : levelAmount;
		}

		protected int GetNormalJackpot(int jackpot)
		{
			// Unlike the level amount, the jackpot is always divided.
			return jackpot / FreeSpinMultiplier;
		}

		protected int GetNextVideoIndex()
		{
			if (_videoQueue == null || _videoQueue.Count == 0)
			{
				// Each refill shuffles 0 to 2 by random Guid order. Every video plays once per
				// cycle, but a new cycle may start with the one that just played.
				_videoQueue = new Queue<int>(Enumerable.Range(0, VideoCount).OrderBy(_ => System.Guid.NewGuid()));
			}

			return _videoQueue.Dequeue();
		}

		#endregion
	}
}
