/*
 * Adds OneConnect login and a converter from the platform's social network user type to
 * AuthenticationFacade. The extra constructor chains to the main one and stores the OneConnect
 * client. Login with no user first authenticates through OneConnect and then hands the token to
 * the overload that takes a user. That overload calls the server login, builds a GameSession from
 * the reply and copies the TRS fields only when TRS is on. It raises the registered event on first
 * login and then the logged-in event.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using OneConnectUserInfo = BRITEVEX.Social.OneConnect.Model.OneConnectUserInfo;

namespace BRITEVEX.Shared.Login
{
	public partial class AuthenticationFacade
	{
		private readonly global::OneConnect.IOneConnect _oneConnect;

		public AuthenticationFacade(SessionEventAggregator eventAggregator,
			AuthenticationApi authenticationApi,
			ISocialNetwork socialNetwork,
			IDeviceInfo deviceInfo,
			AppSettings appSettings,
			RegistrationReminderSettings registrationReminderSettings,
			GameSession.Factory gameSessionFactory,
			global::OneConnect.IOneConnect oneConnect)
			: this(eventAggregator, authenticationApi, socialNetwork, deviceInfo, appSettings, registrationReminderSettings, gameSessionFactory)
		{
			_oneConnect = oneConnect;
		}

		public Task<GameSession> LoginWithSocialNetwork(global::SocialNetwork.Features.SocialNetworkUser socialNetworkUser, CancellationToken cancellation)
		{
			return LoginWithSocialNetwork(ToSocialNetworkUserInfo(socialNetworkUser), cancellation);
		}

		public async Task<GameSession> LoginWithOneConnect(CancellationToken cancellation)
		{
			Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Getting OneConnect state");

			// When the facade was built without a OneConnect client, this login fails with
			// OneConnectNoInternetException.
			if (_oneConnect == null)
			{
				throw new global::OneConnect.Exceptions.OneConnectNoInternetException();
			}

			// The cancellation token is not passed to Authenticate, so this step runs to
			// completion regardless of it.
			var oneConnectId = await _oneConnect.Authenticate();

			return await LoginWithOneConnect(new OneConnectUserInfo(oneConnectId.Token), cancellation);
		}

		public async Task<GameSession> LoginWithOneConnect(OneConnectUserInfo oneConnectUser, CancellationToken cancellation)
		{
			var response = await OneConnectLogin(oneConnectUser.Token);

			// Cancellation is checked only after the server reply arrives, so a cancelled login
			// still completes the request but throws OperationCanceledException instead of
			// building a session.
			cancellation.ThrowIfCancellationRequested();

			var loginData = response.Data;

			UpdateLoginInfo(LoginMode.OneConnect);
			InitRegistrationReminderSettings(loginData);

			// The factory's third argument is true only when the reply's ErrorCode is -705.
			var data = _gameSessionFactory(
				ServerSession.CreateStandalone(loginData.user_id, loginData.session_id, _deviceInfo.SocialNetworkClientType),
				LoginMode.Standalone,
				(response.ErrorCode == -705L));
			// ErrorCode 1 marks a first login.
			data.IsFirstLogin = (response.ErrorCode == 1L);
			data.WelcomeBonus = loginData.welcome_bonus;

			data.IsTrsEnabled = loginData.trs_state;
			// SessionType, RegistrationState and StatusBonus are copied only when TRS is on;
			// otherwise they keep the factory's values.
			if (data.IsTrsEnabled)
			{
				data.SessionType = loginData.session_type;
				data.RegistrationState = loginData.user_registration_state;
				data.StatusBonus = loginData.status_bonus;
			}

			// On a first login, UserRegistered is raised before UserLoggedIn, so subscribers see
			// registration first.
			if (data.IsFirstLogin)
			{
				_eventAggregator.UserRegistered.OnNext(LoginMode.Standalone);
			}

			_eventAggregator.UserLoggedIn.OnNext(data);

			return data;
		}

		private static SocialNetworkUserInfo ToSocialNetworkUserInfo(global::SocialNetwork.Features.SocialNetworkUser user)
		{
			// A null user gives null instead of an empty info object.
			if (user == null)
				return null;

			var avatarUrl = user.AvatarUrl;
			// The avatar delegate ignores id, width and height and always returns the URL captured
			// here.
			return new SocialNetworkUserInfo((id, width, height) => avatarUrl)
			{
				Id = user.Id,
				AccessToken = user.AccessToken,
				FirstName = user.FirstName,
				LastName = user.LastName,
				Email = user.Email,
				City = user.City,
				Country = user.Country,
				GameFriendsCount = user.FriendsInAppCount,
				LikedPages = user.LikedPages != null ? user.LikedPages.ToArray() : new string[0],
				Gender = (Gender)(int)user.Gender
			};
		}
	}
}
