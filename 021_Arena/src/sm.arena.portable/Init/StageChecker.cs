/*
 * Checks whether a selected stage's backend works end to end. It loads the stage's dynamic config,
 * builds auth and lobby API clients from it, logs in (registering and retrying if login yields
 * null), then fetches user info with the session it got back. The config must be stored before the
 * clients are built, because the URI resolver and the session tracking settings both read that
 * field. Each outcome maps to a StageState. The clients and config live in instance fields, so
 * overlapping calls on one instance would share them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DynamicConfig;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.SessionTracking;

namespace BRITEVEX.Arena.Init
{
    using SessionTrackingService = BRITEVEX.Shared.Analytics.SessionTracking.SessionTrackingService;
    using SessionTrackingParameters = BRITEVEX.Shared.Analytics.SessionTracking.SessionTrackingParameters;
    using SessionTrackingSettings = BRITEVEX.Shared.Analytics.SessionTracking.SessionTrackingSettings;
    using global::ApiCommunication.Network;

    class StageChecker
    {
        readonly StageCheckInstruments _instruments;

        public StageChecker(StageCheckInstruments instruments)
        {
            _instruments = instruments;
        }

        public async Task<StageState> CheckStage(SelectItemModel selectItem, CancellationToken stopToken)
        {
            try
            {
                await TryGetDynamicConfig(selectItem, stopToken);
                CreateAuthAndLobbyApis();
                // A null login result triggers a register attempt followed by a second login, and
                // only that second login's result counts.
                var loginResponse = await TryLogin(stopToken) ?? await TryRegisterAndLogin(stopToken);
                // A null login after both attempts reports LoginFailed before any user-info
                // request is made.
                if (loginResponse == null) return StageState.LoginFailed;
                var userInfoResponse = await TryGetUserInfo(loginResponse);
                return userInfoResponse != null ? StageState.StageUp : StageState.GetUserInfoFailed;
            }
            catch (Exception)
            {
                // Every exception lands here, so cancellation through stopToken reports
                // StageUnavailable instead of propagating to the caller.
                return StageState.StageUnavailable;
            }
        }
    
        void CreateAuthAndLobbyApis()
        {
            var apiRequestManager = CreateApiRequestManager();
            _authenticationApi = CreateFakeAuthenticationApi(apiRequestManager);
            _lobbyApi = new LobbyRawApi(apiRequestManager, _instruments.DeviceInfo);
        }

        async Task TryGetDynamicConfig(SelectItemModel selectItem, CancellationToken stopToken)
        {
            // The loaded config goes into a field that CreateApiRequestManager and
            // CreateFakeAuthenticationApi read, so this must complete before
            // CreateAuthAndLobbyApis runs.
            _dynamicConfig = await _instruments.Configurator.LoadStageDynamicConfigSilently(selectItem.ConfigUrl, stopToken);
        }
        
        async Task<UniformResponse<LoginResponse>> TryLogin(CancellationToken stopToken)
        {
            // Checked before each auth call, including the retry login, so a cancelled token stops
            // the sequence between steps.
            stopToken.ThrowIfCancellationRequested();
            // UserIsNotRegisteredException is the exception type passed to the execution strategy,
            // and the register fallback in CheckStage depends on this call yielding null.
            return await _instruments.ExecStrategy.ReturnOnException<UserIsNotRegisteredException, UniformResponse<LoginResponse>>(
                _authenticationApi.StandaloneLogin);
        }
        
        async Task<UniformResponse<RegisterResponse>> TryRegister(CancellationToken stopToken)
        {
            stopToken.ThrowIfCancellationRequested();
            return await _instruments.ExecStrategy.ReturnOnException<ApiResponseException, UniformResponse<RegisterResponse>>(
                _authenticationApi.StandaloneRegister);
        }

        async Task<UniformResponse<LoginResponse>> TryRegisterAndLogin(CancellationToken stopToken)
        {
            // The register result is discarded, so even a failed or rejected registration still
            // goes on to a login attempt.
            await TryRegister(stopToken);
            return await TryLogin(stopToken);
        }

        async Task<GetUserInfoResponse> TryGetUserInfo(UniformResponse<LoginResponse> loginResponse)
        {
            // A login without a session id counts as failure here, with no network call, and
            // CheckStage reports it as GetUserInfoFailed.
            if (string.IsNullOrEmpty(loginResponse.Data.session_id)) return null;
            var serverSession = ServerSession.CreateStandalone(
                loginResponse.Data.user_id,
                loginResponse.Data.session_id,
                _instruments.DeviceInfo.StandaloneClientType);
            return await _lobbyApi.GetUserInfo(serverSession);
        }

        AuthenticationApi CreateFakeAuthenticationApi(ApiRequestManager apiRequestManager)
        {
            // New aggregators are built on each call, so no tracking events are shared between
            // stage checks.
            var sessionTrackingService = new SessionTrackingService(new SessionTrackingParameters(_instruments.SettingsProvider),
                new SessionEventAggregator(), new RootEventAggregator());
            
            var authenticationApi = new AuthenticationApi(
                apiRequestManager, 
                _instruments.Settings, 
                new IdServiceMock(_instruments.DeviceInfo), 
                _instruments.DeviceInfo, 
                _instruments.AesHelper, 
                sessionTrackingService,
                new SessionTrackingSettings(_dynamicConfig));
            return authenticationApi;
        }
        
        ApiRequestManager CreateApiRequestManager()
        {
            var dtoFormatter = new SYDENOR.Common.Network.JsonFormatter();
            // This reads _dynamicConfig, so the request manager depends on the config loaded in
            // TryGetDynamicConfig.
            var uriResolver = new UriResolver(_dynamicConfig, _instruments.Manager, _instruments.DeviceInfo);
            
            var analytics = new RenvatraAnalytics(
                _instruments.Game,
                new GoogleAnalyticsMock(),
                new global::EventStreaming.EventStreamingService(
                    new global::EventStreaming.EventDispatcher(new EventSenderMock(),
                        new global::EventStreaming.EventModelFormatter()))
            );

            var apiRequestManager = new ApiRequestManager(dtoFormatter, _instruments.Service, uriResolver, analytics);
            return apiRequestManager;
        }

        AuthenticationApi _authenticationApi;
        LobbyRawApi _lobbyApi;
        IDynamicConfig _dynamicConfig;
    }
}
