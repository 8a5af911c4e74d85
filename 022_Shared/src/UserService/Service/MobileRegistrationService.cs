/*
 * Registers the current device with the mobile registration service and returns the login token it
 * issues. Register resolves the client type, lets the id service fill device identifiers into a
 * fresh user info object, builds a request shaped for the device's platform and posts it as JSON
 * to a platform-specific path. The platform is read from device info twice, once to pick the
 * request type and once to pick the path. Both choices fall back to Windows for any platform other
 * than Apple or Android.
 */
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Analytics.AppsFlyer;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.UserService.Api.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.UserService.Service
{
    public class MobileRegistrationService : IMobileRegistrationService
    {
        private readonly IIdService _idService;
        private readonly IAppsFlyer _appsFlyer;
        private readonly IAppSettings _appSettings;
        private readonly IRequestConveyor _requestConveyor;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IClientTypeResolver _clientTypeResolver;

        public MobileRegistrationService(
          IIdService idService,
          IAppsFlyer appsFlyer,
          IAppSettings appSettings,
          IRequestConveyor requestConveyor,
          IDeviceInfo deviceInfo,
          IClientTypeResolver clientTypeResolver)
        {
            _idService = idService;
            _appsFlyer = appsFlyer;
            _appSettings = appSettings;
            _requestConveyor = requestConveyor;
            _deviceInfo = deviceInfo;
            _clientTypeResolver = clientTypeResolver;
        }

        public async Task<RegisterResponse> Register()
        {
            // The Standalone platform is used for every device registration, matching the platform
            // LoginMobile sends with the resulting token.
            ClientType clientType = _clientTypeResolver.Resolve(LoginMode.Standalone.SocialPlatform);

            var mobileUserInfo = new UpdateMobileUserInfoDto();

            // Identifiers must be filled before the request is built, because the request copies
            // them from this object.
            await _idService.FillIdentificationAsync(mobileUserInfo);

            RegisterMobileRequest request = CreateRequest(clientType, mobileUserInfo);
            return await MakeRequest(request, clientType);
        }

        private RegisterMobileRequest CreateRequest(ClientType clientType, UpdateMobileUserInfoDto mobileUserInfo)
        {
            // Apple and Android get their own request types with extra ids; every other platform,
            // not only Windows, gets the plain Windows request.
            switch (_deviceInfo.PlatformType)
            {
                case PlatformType.Apple:
                    return CreateAppleRequest(clientType, mobileUserInfo);
                case PlatformType.Android:
                    return CreateAndroidRequest(clientType, mobileUserInfo);
                default:
                    return CreateWindowsRequest(clientType, mobileUserInfo);
            }
        }

        private async Task<RegisterResponse> MakeRequest(RegisterMobileRequest request, ClientType clientType)
        {
            RpcAddress rpc = ResolveRpcAddress(_deviceInfo.PlatformType);
            // The lambda supplies the body, which is serialized with Json.NET, and only the Data
            // of the conveyor's result is returned.
            return (await _requestConveyor.MakeRequestSafe<RegisterResponse>(rpc, () => request, new RequestExecutionParams(), JsonConvert.SerializeObject, "application/json").ConfigureAwait(false)).Data;
        }

        private RegisterAppleRequest CreateAppleRequest(ClientType clientType, UpdateMobileUserInfoDto mobileUserInfo)
        {
            RegisterAppleRequest request = new RegisterAppleRequest();
            FillServiceRequest(request, clientType, mobileUserInfo);
            // Apple requests add the vendor id and MAC address taken from the filled user info.
            request.idForVendor = mobileUserInfo.IdForVendor;
            request.macAddress = mobileUserInfo.MacAddress;
            return request;
        }

        private RegisterAndroidRequest CreateAndroidRequest(ClientType clientType, UpdateMobileUserInfoDto mobileUserInfo)
        {
            RegisterAndroidRequest request = new RegisterAndroidRequest();
            FillServiceRequest(request, clientType, mobileUserInfo);
            request.serialNumber = mobileUserInfo.AndroidId;
            request.androidId = mobileUserInfo.AndroidId;
            return request;
        }

        private RegisterWindowsRequest CreateWindowsRequest(ClientType clientType, UpdateMobileUserInfoDto mobileUserInfo)
        {
            RegisterWindowsRequest request = new RegisterWindowsRequest();
            FillServiceRequest(request, clientType, mobileUserInfo);
            return request;
        }

        /// <summary>
        /// Fills the fields every platform sends: the client type name, the AppsFlyerId, the stored
        /// settings Guid, and the advertiser id and udid from the filled user info.
        /// </summary>
        private void FillServiceRequest(RegisterMobileRequest request, ClientType clientType, UpdateMobileUserInfoDto mobileUserInfo)
        {
            string clientTypeName = ClientTypeToNameConverter.ToClientTypeName(clientType);
            request.clientTypeName = clientTypeName;
            request.appsflyerId = _appsFlyer.AppsFlyerId;
            request.guid = _appSettings.Guid.Value;
            request.idForAdvertiser = mobileUserInfo.IdForAdvertiser;
            request.udid = mobileUserInfo.Udid;
        }

        /// <summary>
        /// Builds a new address on each call: register/apple, register/android, or register/windows
        /// for any other platform. Each is a POST with the request in the body and freshly built
        /// default headers.
        /// </summary>
        private RpcAddress ResolveRpcAddress(PlatformType platform)
        {
            var serviceApiFragment =  "register/{0}";
            string fragment;

            switch (platform)
            {
                case PlatformType.Apple:
                    fragment = string.Format(serviceApiFragment, "apple");
                    break;
                case PlatformType.Android:
                    fragment = string.Format(serviceApiFragment, "android");
                    break;
                default:
                    fragment = string.Format(serviceApiFragment, "windows");
                    break;
            }

            Dictionary<string, string> headers = UserServiceUtils.CreateDefaultHeaders();
            return new RpcAddress(ServerCommunicator.MobileRegistrationService, fragment, RequestPlacement.Body, HttpMethod.POST, headers);
        }
    }
}
