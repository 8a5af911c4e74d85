/*
 * Maps the session's login mode to the credential type and value that
 * SessionTrackingService.LogParams reports. Standalone sends the device guid, OneConnect sends the
 * network profile token, the standalone Vkontakte mode sends an empty value, and each social login
 * sends the session's UserSnId.
 */
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.OneConnect.Model;
using System;

namespace BRITEVEX.Shared.Analytics {
    public class SessionCredentialProvider {
        private readonly IAppSettings _settings;
        private readonly IOneConnectProfileProvider _oneConnectProfileProvider;

        public SessionCredentialProvider(IAppSettings settings, IOneConnectProfileProvider oneConnectProfileProvider) {
            _settings = settings;
            _oneConnectProfileProvider = oneConnectProfileProvider;
        }

        public SessionCredential GetSessionCredential(IGameSession session) {
            CredentialType credentialType;
            string credentialValue;
            if (session.LoginMode == LoginMode.Standalone) {
                credentialType = CredentialType.Standalone;
                credentialValue = _settings.Guid;
            } else if (session.LoginMode == LoginMode.OneConnect) {
                credentialType = CredentialType.OneConnect;
                // Reads NetworkProfile from the provider at call time, so for OneConnect sessions
                // a profile must already be available.
                credentialValue = _oneConnectProfileProvider.NetworkProfile.Token;
            } else if (session.LoginMode == LoginMode.Facebook) {
                // Facebook maps to the generic SocialNetwork type rather than a type of its own.
                credentialType = CredentialType.SocialNetwork;
                credentialValue = session.UserSnId;
            } else if (session.LoginMode == LoginMode.Mailru) {
                credentialType = CredentialType.Mailru;
                credentialValue = session.UserSnId;
            } else if (session.LoginMode == LoginMode.Odnoklassniki) {
                credentialType = CredentialType.Odnoklassniki;
                credentialValue = session.UserSnId;
            } else if (session.LoginMode == LoginMode.Vkontakte) {
                credentialType = CredentialType.Vkontakte;
                credentialValue = session.UserSnId;
            } else if (session.LoginMode == LoginMode.VkontakteStandalone) {
                // Shares the Vkontakte type with the regular mode but sends an empty value instead
                // of the user id.
                credentialType = CredentialType.Vkontakte;
                credentialValue = string.Empty;
            } else if (session.LoginMode == LoginMode.AppleSignIn) {
                credentialType = CredentialType.AppleId;
                credentialValue = session.UserSnId;
            } else {
                // Any mode without a branch here throws, so a new LoginMode needs its own case.
                throw new InvalidOperationException("Unknown LoginMode specified in GameSession.");
            }

            return new SessionCredential {
                CredentialType = credentialType,
                CredentialValue = credentialValue
            };
        }
    }
}
