/*
 * Publishes session, user, balance and loyalty values as event streaming variables. Each Init
 * method adds its own keys once that service is available. The constructor sets client type and
 * language immediately, and InitGameSession later replaces the client type with one resolved from
 * the login's social platform. Dispose clears every key this class sets, including those defaults.
 */
using System;
using System.Globalization;
using EventStreaming;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using SM.MultiLanguage.API.Resolver;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Shared.Analytics
{
	public class EventStreamingInitializer : IDisposable
	{
		#region ctor

		public EventStreamingInitializer(IEventStreaming eventStreaming,
			IIsoStandardLanguageResolver isoStandardLanguageResolver,
			IClientTypeResolver clientTypeResolver,
			IStartupClientTypeProvider startupClientTypeProvider)
		{
			_eventStreaming = eventStreaming;
			_isoStandardLanguageResolver = isoStandardLanguageResolver;
			_clientTypeResolver = clientTypeResolver;
			_startupClientTypeProvider = startupClientTypeProvider;

			// The defaults exist from construction, before any session is known.
			InitDefaultVariables();
		}

		#endregion

		#region Fields

		private readonly IEventStreaming _eventStreaming;

		private readonly IIsoStandardLanguageResolver _isoStandardLanguageResolver;

		private readonly IClientTypeResolver _clientTypeResolver;
		
		private readonly IStartupClientTypeProvider _startupClientTypeProvider;

		#endregion

		#region Methods

		public void InitGameSession(GameSession gameSession)
		{
			// Resolved once, here. The delegate below returns this captured value rather than
			// resolving again.
			var clientType = _clientTypeResolver.Resolve(gameSession.LoginMode.SocialPlatform);
			// The delegates keep a reference to gameSession, so login mode, session id and user id
			// are read when the variable is evaluated and reflect later changes to that object.
			_eventStreaming.SetVariable("#login_mode", () => gameSession.LoginMode.ToString());
			_eventStreaming.SetVariable("#session_id", () => gameSession.Session.SessionId);
			_eventStreaming.SetVariable("#user_id", () => gameSession.Session.UserId);
			_eventStreaming.SetVariable("#client_type", () => ((int)clientType).ToString());
		}

		public void InitUserInfo(IUserInfoProvider userInfo)
		{
			_eventStreaming.SetVariable("#user_level", () => userInfo.UserLevel.ToString());
			_eventStreaming.SetVariable("#user_xp", () => userInfo.Experience);
		}

		public void InitUserScore(IBalanceProvider balanceProvider)
		{
			// The invariant culture keeps '.' as the decimal separator whatever the device locale.
			_eventStreaming.SetVariable("#user_balance", () => balanceProvider.Balance.RealBalance.ToString(CultureInfo.InvariantCulture));
		}

		public void InitLoyaltyService(ILoyaltyService loyaltyService)
		{
			_eventStreaming.SetVariable("#tier_id", () => ((int)loyaltyService.SocialStatus).ToString());
			// #user_status and #user_tier carry the same status name, while #tier_id carries its
			// integer value.
			_eventStreaming.SetVariable("#user_status", () => loyaltyService.SocialStatus.ToStatusName());
			_eventStreaming.SetVariable("#user_tier", () => loyaltyService.SocialStatus.ToStatusName());
		}

		public void Dispose()
		{
			// After disposal, #client_type and #language are removed as well and are not restored
			// to their defaults.
			_eventStreaming.ClearVariable("#login_mode");
			_eventStreaming.ClearVariable("#session_id");
			_eventStreaming.ClearVariable("#user_id");
			_eventStreaming.ClearVariable("#client_type");
			_eventStreaming.ClearVariable("#user_level");
			_eventStreaming.ClearVariable("#user_balance");
			_eventStreaming.ClearVariable("#user_xp");
			_eventStreaming.ClearVariable("#tier_id");
			_eventStreaming.ClearVariable("#user_status");
			_eventStreaming.ClearVariable("#user_tier");
			_eventStreaming.ClearVariable("#language");
		}

		private void InitDefaultVariables()
		{
			var clientType = _startupClientTypeProvider.StartupClientType;
			
			_eventStreaming.SetVariable("#client_type", ((int)clientType).ToString());
			_eventStreaming.SetVariable("#language", _isoStandardLanguageResolver.Language);
		}
		#endregion
	}
}
