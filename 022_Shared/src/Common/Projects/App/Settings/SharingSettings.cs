/*
 * Decides asynchronously whether sharing is offered to the player, using the session's promotions,
 * its login mode and, for social logins, the share permission.
 */
using System.Threading.Tasks;
using SocialNetwork.Permissions;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Settings
{
    using LoginMode = BRITEVEX.Shared.Common.Model.LoginMode;

    public class SharingSettings
    {
        private readonly GameSession _gameSession;
        private readonly IPermissionsManager _permissionsManager;

        public SharingSettings(GameSession gameSession, IPermissionsManager permissionsManager)
        {
            _gameSession = gameSession;
            _permissionsManager = permissionsManager;
        }
        
        /// <summary>
        /// Returns false whenever the registration reminder promotion is off. With the promotion
        /// on, a standalone login gives true. Any other login gives true only if it has a social
        /// profile and the permissions manager grants Share, so the permission query runs only for
        /// social-profile logins.
        /// </summary>
        public async Task<bool> SharingEnabled()
        {
            bool registrationReminderEnabled = _gameSession.Promotions.IsEnabled(GamePromotion.RegistrationReminder);
            if (!registrationReminderEnabled)
            {
                return false;
            }

            bool isGuestOrAuthedStandalone = _gameSession.LoginMode == LoginMode.Standalone;
            if(!isGuestOrAuthedStandalone)
            {
                bool isAuthedSocial = _gameSession.LoginMode.HasSocialProfile;
                if(isAuthedSocial)
                {
                    isAuthedSocial = await _permissionsManager.HasPermissionAsync(Permission.Share);
                }

                isGuestOrAuthedStandalone = isAuthedSocial;
            }

            return isGuestOrAuthedStandalone;
        }
    }
}
