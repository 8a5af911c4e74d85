/*
 * Logs a user in either with a device-bound standalone account or through a social network, and
 * builds a GameSession from the server's login response with the injected factory. Standalone
 * login tries a plain login first; only when the server reports an unregistered user does it
 * register and log in again. Before building the session, both full login paths record the login
 * mode and times in app settings, and the standalone path also copies the registration reminder
 * values. The sessions are announced on the session event aggregator, while the relogin and merge
 * methods just log and forward to the authentication API.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using XLog;

namespace BRITEVEX.Shared.Login
{
	public partial class AuthenticationFacade
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("AuthenticationFacade");

		/// <summary>
		/// Receives UserLoggedIn after each successful full login, and UserRegistered when an
		/// account was just created on either path.
		/// </summary>
		private readonly SessionEventAggregator _eventAggregator;
		private readonly AuthenticationApi _authenticationApi;
		private readonly ISocialNetwork _socialNetwork;
		private readonly IDeviceInfo _deviceInfo;
		private readonly AppSettings _appSettings;
		private readonly RegistrationReminderSettings _registrationReminderSettings;
		/// <summary>
		/// Delegate that builds the GameSession from a ServerSession, the login mode and a flag
		/// that is true only when the response ErrorCode is -705.
		/// </summary>
		private readonly GameSession.Factory _gameSessionFactory;

		public AuthenticationFacade(SessionEventAggregator eventAggregator,
			AuthenticationApi authenticationApi,
			ISocialNetwork socialNetwork,
			IDeviceInfo deviceInfo,
			AppSettings appSettings,
			RegistrationReminderSettings registrationReminderSettings,
			GameSession.Factory gameSessionFactory)
		{
			_eventAggregator = eventAggregator;
			_authenticationApi = authenticationApi;
			_socialNetwork = socialNetwork;
			_deviceInfo = deviceInfo;
			_appSettings = appSettings;
			_registrationReminderSettings = registrationReminderSettings;
			_gameSessionFactory = gameSessionFactory;
		}

		/// <summary>
		/// Both properties read through to the social network on every access; nothing is cached
		/// here.
		/// </summary>
		public string[] GrantedPermissions { get { return _socialNetwork.GrantedPermissions; } }
		public string Api { get { return _socialNetwork.Api; } }

		/// <summary>
		/// Only UserIsNotRegisteredException leads to registration; any other exception from the
		/// first attempt propagates. A first attempt that succeeds returns without raising
		/// UserRegistered.
		/// </summary>
		public async Task<GameSession> LoginWithStandalone(CancellationToken cancellation)
		{
			Log.Info(LogCategory.Application, "Starting SA login");

			try
			{
				return await CreateStandAloneGameSession(cancellation);
			}
			catch (UserIsNotRegisteredException ex)
			{
				Log.Warn(LogCategory.Application, "Failed to Login as SA user", ex);
			}

			// Registration takes no cancellation token, so cancelling cannot stop it; the token is
			// checked again inside the second login.
			await _authenticationApi.StandaloneRegister();
			var data = await CreateStandAloneGameSession(cancellation);
			// UserLoggedIn has already fired inside CreateStandAloneGameSession before this flag
			// is set, and UserRegistered fires after it.
			data.IsFirstLogin = true;

			_eventAggregator.UserRegistered.OnNext(LoginMode.Standalone);

			return data;
		}

		private async Task<GameSession> CreateStandAloneGameSession(CancellationToken cancellation = default(CancellationToken))
		{
			var response = await _authenticationApi.StandaloneLogin();

			// Cancellation is checked only once the server has answered, so the request itself
			// completes. A cancel at this point skips the settings updates, the session and the
			// events.
			cancellation.ThrowIfCancellationRequested();

			UpdateLoginInfo(LoginMode.Standalone);
			InitRegistrationReminderSettings(response.Data);

			var data = _gameSessionFactory(
				ServerSession.CreateStandalone(response.Data.user_id, response.Data.session_id, _deviceInfo.StandaloneClientType),
				LoginMode.Standalone,
				(response.ErrorCode == -705L));
			data.WelcomeBonus = response.Data.welcome_bonus;
			data.IsTrsEnabled = response.Data.trs_state;
			// Session type, registration state and status bonus are copied only when trs_state is
			// true; otherwise they keep whatever the factory set.
			if (data.IsTrsEnabled)
			{
				data.SessionType = response.Data.session_type;
				data.RegistrationState = response.Data.user_registration_state;
				data.StatusBonus = response.Data.status_bonus;
			}
			_eventAggregator.UserLoggedIn.OnNext(data);
			return data;
		}

		private void UpdateLoginInfo(LoginMode loginMode)
		{
			_appSettings.LastLoginType.Value = loginMode;
			// The previous time must be copied before LastLoginDateTime is overwritten, or both
			// would end up holding the current time.
			_appSettings.PreviousLoginDateTime = _appSettings.LastLoginDateTime;
			_appSettings.LastLoginDateTime = DateTime.UtcNow;
		}

		/// <summary>
		/// The five server values are copied as given with no checks; only the standalone path
		/// calls this.
		/// </summary>
		private void InitRegistrationReminderSettings(LoginResponse response)
		{
			_registrationReminderSettings.IsAssociated = response.is_associated;
			_registrationReminderSettings.CoolDown = response.cool_down;
			_registrationReminderSettings.LastReminderTs = response.last_reminder_ts;
			_registrationReminderSettings.TheNewUserCoolDown = response.the_new_user_cool_down;
			_registrationReminderSettings.TheNewUserUpToDays = response.the_new_user_up_to_days;
		}

		/// <summary>
		/// Authenticates with the social network, fetches the user's profile and hands it to the
		/// overload that performs the server login.
		/// </summary>
		public async Task<GameSession> LoginWithSocialNetwork(CancellationToken cancellation)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Getting SN state");

			await _socialNetwork.AuthenticateAsync();
			var userInfo = await _socialNetwork.GetMe();

			var data = await LoginWithSocialNetwork(userInfo, cancellation);

			return data;
		}

		/// <summary>
		/// Unlike the standalone path, this does not update the registration reminder settings.
		/// </summary>
		public async Task<GameSession> LoginWithSocialNetwork(SocialNetworkUserInfo socialNetworkUser, CancellationToken cancellation)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Starting SN login");

			var response = await _authenticationApi.SocialLogin(socialNetworkUser.Id, socialNetworkUser.AccessToken);

			cancellation.ThrowIfCancellationRequested();

			var loginData = response.Data;

			UpdateLoginInfo(LoginMode.SocialNetwork);

			var data = _gameSessionFactory(
				ServerSession.CreateSocial(loginData.user_id, loginData.session_id, socialNetworkUser.Id, _deviceInfo.SocialNetworkClientType),
				LoginMode.SocialNetwork,
				(response.ErrorCode == -705L));

			data.SocialNetworkProfile = socialNetworkUser;
			// An ErrorCode of 1 marks a newly created account, which raises UserRegistered before
			// UserLoggedIn.
			data.IsFirstLogin = (response.ErrorCode == 1L);
			data.WelcomeBonus = loginData.welcome_bonus;

			data.IsTrsEnabled = loginData.trs_state;
			if (data.IsTrsEnabled)
			{
				data.SessionType = loginData.session_type;
				data.RegistrationState = loginData.user_registration_state;
				data.StatusBonus = loginData.status_bonus;
			}

			if (data.IsFirstLogin)
			{
				_eventAggregator.UserRegistered.OnNext(LoginMode.SocialNetwork);
			}

			_eventAggregator.UserLoggedIn.OnNext(data);

			return data;
		}

		/// <summary>
		/// Does the same social network authentication and profile lookup as LoginWithSocialNetwork
		/// but stops before the server login, so the caller gets the profile without a session.
		/// </summary>
		public async Task<SocialNetworkUserInfo> TryAuthenticateWithSocialNetwork()
		{
			await _socialNetwork.AuthenticateAsync();
			var user = await _socialNetwork.GetMe();
			return user;
		}

		/// <summary>
		/// These relogin calls return the raw API response and leave app settings, reminder
		/// settings and events untouched.
		/// </summary>
		public Task<global::ApiCommunication.Network.UniformResponse<LoginResponse>> SocialLogin(string snId, string accessToken)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Starting SN relogin");
			return _authenticationApi.SocialLogin(snId, accessToken);
		}

		public Task<global::ApiCommunication.Network.UniformResponse<LoginResponse>> StandaloneLogin()
		{
			Log.Info(LogCategory.Application | LogCategory.Api, "Starting SA relogin");
			return _authenticationApi.StandaloneLogin();
		}

		public Task<global::ApiCommunication.Network.UniformResponse<LoginResponse>> OneConnectLogin(string token)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Starting OneConnect login");
			return _authenticationApi.OneConnectLogin(token);
		}

		/// <summary>
		/// Each merge method only logs and returns the API's own task, so failures surface to
		/// whoever awaits it.
		/// </summary>
		public Task MergeStandaloneWithOneConnect(SYDENOR.Common.Model.ServerSession oneConnectSession, string standaloneUserId,
			string standaloneSessionId, BRITEVEX.Social.OneConnect.Model.OneConnectUserInfo oneConnectUserInfo)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Merging the guest account with OneConnect");
			return _authenticationApi.MergeStandaloneWithOneConnect(oneConnectSession, standaloneUserId, standaloneSessionId, oneConnectUserInfo);
		}

		public Task MergeStandaloneWithFacebook(SYDENOR.Common.Model.ServerSession socialSession, string standaloneUserId,
			string standaloneSessionId, string accessToken, string snId)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Merging the guest account with Facebook");
			return _authenticationApi.MergeStandaloneWithFacebook(socialSession, standaloneUserId, standaloneSessionId, accessToken, snId);
		}

		public Task MergeOneConnectWithFacebook(SYDENOR.Common.Model.ServerSession socialSession, string oneConnectUserId,
			string oneConnectSessionId, string accessToken, string snId, BRITEVEX.Shared.OneConnect.Model.OneConnectUserInfo oneConnectUserInfo)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Merging the OneConnect account with Facebook");
			return _authenticationApi.MergeOneConnectWithFacebook(socialSession, oneConnectUserId, oneConnectSessionId, accessToken, snId,
				oneConnectUserInfo);
		}

		/// <summary>
		/// Probes whether this device already has a standalone account: an ApiResponseException
		/// yields null, while any other exception propagates. Neither settings nor events are
		/// touched.
		/// </summary>
		public async Task<ServerSession> TryGetStandaloneAccountForDevice()
		{
			try
			{
				var response = await _authenticationApi.StandaloneLogin();

				return ServerSession.CreateStandalone(response.Data.user_id, response.Data.session_id, _deviceInfo.StandaloneClientType);
			}
			catch (ApiResponseException)
			{
				return null;
			}
		}
	}
}
