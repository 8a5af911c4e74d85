/*
 * Sends game-server calls for starting a game, spinning, the Don rounds, a spin mini-game and
 * bonus games. Each public method builds its request from its arguments plus the session's session
 * and user ids, passes it to the inherited MakeRequest with the one GameRpc address, and returns
 * the typed response unchanged. Cheat enums become integer codes through two private
 * GetCheatConstant overloads before they are sent.
 */
namespace BRITEVEX.Shared.API
{
	using System;
	using System.Threading.Tasks;
	using Infra;
	using Model.Game;
	using Server.Model;

	public class GameApi : ApiBase
	{
		/// <summary>
		/// Every call in this class goes to this one static address, with request parameters placed
		/// in the body.
		/// </summary>
		public static readonly RpcAddress GameRpc = new RpcAddress(Infra.Communicators.ServerCommunicator.Main, "Game", Core.Http.RequestPlacement.InBody);

		public GameApi(ApiRequestManager apiRequestManager) : base(apiRequestManager)
		{ }

		public async Task<StartGameResponse> StartGame(int gameTypeId, ServerSession session)
		{
			// The request is built inside a closure, so session.SessionId and session.UserId are
			// read only when MakeRequest invokes the factory, not when StartGame is entered; each
			// invocation builds a fresh object.
			Func<object> req = () => new StartGameRequest()
				{
					game_id = gameTypeId,
					session_id = session.SessionId,
					user_id = session.UserId
				};

			// ConfigureAwait(false) lets the continuation resume without the caller's
			// synchronization context.
			var response = await MakeRequest<StartGameResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		public async Task<SpinResponse> Spin(int gameId, int linesCount, int betId, ServerSession session, SpinCheat cheat = SpinCheat.None)
		{
			// cheat is converted by the SpinCheat overload of GetCheatConstant, so the default
			// SpinCheat.None is sent as 0.
			Func<object> req = () => new SpinRequest()
			{
				game_id = gameId,
				lines_count = linesCount,
				bet_id = betId,
				session_id = session.SessionId,
				user_id = session.UserId,
				cheat_id = GetCheatConstant(cheat),
				accept_rb = true
			};

			var response = await MakeRequest<SpinResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		public async Task<DonStartResponse> DonStart(int gameId, ServerSession session)
		{
			Func<object> req = () => new DonStartRequest()
			{
				game_id = gameId,
				user_id = session.UserId,
				session_id = session.SessionId
			};

			var response = await MakeRequest<DonStartResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		/// <summary>
		/// gameType defaults to 0 and is sent as don_game_type next to the player's selection.
		/// </summary>
		public async Task<DonNextResponse> DonNext(int gameId, ServerSession session, int userSelection, int gameType = 0)
		{
			Func<object> req = () => new DonNextRequest()
			{
				game_id = gameId,
				user_id = session.UserId,
				session_id = session.SessionId,
				don_game_type = gameType,
				user_select = userSelection
			};

			var response = await MakeRequest<DonNextResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		public async Task<DonCollectResponse> DonCollect(int gameId, ServerSession session)
		{
			Func<object> req = () => new DonCollectRequest()
			{
				game_id = gameId,
				user_id = session.UserId,
				session_id = session.SessionId
			};

			var response = await MakeRequest<DonCollectResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		public async Task<OreSpinMiniGameWinResponse> SpinMiniGameWin(int gameId, ServerSession session, int choice)
		{
			Func<object> req = () => new SpinMiniGameWinRequest()
			{
				game_id = gameId,
				user_id = session.UserId,
				session_id = session.SessionId,
				choose = choice
			};

			var response = await MakeRequest<OreSpinMiniGameWinResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		private static int GetCheatConstant(SpinCheat cheat)
		{
			// Config gives 3, FreeSpins 1 and Bonus 2, while RandomFreeSpins, Scatter and every
			// other value, including None, give 0. For example, a Scatter spin is sent with
			// exactly the same cheat_id as a spin with no cheat.
			switch (cheat)
			{
				case SpinCheat.RandomFreeSpins:
				case SpinCheat.Scatter:
					return 0;
				case SpinCheat.Config:
					return 3;
				case SpinCheat.FreeSpins:
					return 1;
				case SpinCheat.Bonus:
					return 2;
				default:
					return 0;
			}
		}

		public async Task<BonusGameResponse> StartBonusGame(int gameTypeId, string restoreBi, ServerSession session)
		{
			Func<object> req = () => new StartBonusGameRequest()
				{
					game_id = gameTypeId,
					restore_bi = restoreBi,
					session_id = session.SessionId,
					user_id = session.UserId
				};

			var response = await MakeRequest<BonusGameResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		public async Task<BonusGameResponse> IgnoreBonus(int gameTypeId, ServerSession session)
		{
			Func<object> req = () => new IgnoreBonusGameRequest()
				{
					game_id = gameTypeId,
					session_id = session.SessionId,
					user_id = session.UserId
				};

			var response = await MakeRequest<BonusGameResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		/// <summary>
		/// The parameter is called a sub-type id, but it fills the same game_id field that the
		/// other calls use.
		/// </summary>
		public async Task<BonusGameResponse> DropReplayBonus(int gameSubTypeId, ServerSession session)
		{
			Func<object> req = () => new DropReplayBonusGameRequest()
				{
					session_id = session.SessionId,
					user_id = session.UserId,
					game_id = gameSubTypeId
				};

			var response = await MakeRequest<BonusGameResponse>(GameRpc, req, false).ConfigureAwait(false);

			return response;
		}

		/// <summary>
		/// addInfo defaults to null and is passed through as add_info unchanged; bonusId is a long
		/// and is sent as bonus_uid.
		/// </summary>
		public async Task<BonusGameResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId, ServerSession session, BonusCheat cheat = BonusCheat.None, string addInfo = null)
		{
			// Because cheat is a BonusCheat here, overload resolution picks the BonusCheat version
			// of GetCheatConstant, not the SpinCheat one.
			Func<object> req = () => new BonusChooseRequest()
				{
					game_id = gameSubTypeId,
					bonus_uid = bonusId,
					choose = userChoice,
					cheat_id = GetCheatConstant(cheat),
					session_id = session.SessionId,
					user_id = session.UserId,
					add_info = addInfo
				};

			var response = await MakeRequest<BonusGameResponse>(GameRpc, req, false).ConfigureAwait(false);
			return response;
		}

		private static int GetCheatConstant(BonusCheat cheat)
		{
			// WinBonusRound is the only value that gives a non-zero code (4); None and every other
			// value give 0.
			switch (cheat)
			{
				case BonusCheat.WinBonusRound:
					return 4;
				default: 
					return 0;
			}
		}
	}
}
