/*
 * Decides when to prompt the player for email permission. Each check first looks at a progress
 * counter in the gamer settings. All of them also require PermissionNeeded, which is true only for
 * social-network logins that lack the Email permission.
 */
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.EmailReminder
{
    public class EmailReminderService
    {
        private readonly GameSession _gameSession;
        private readonly ISocialNetwork _socialNetwork;
        private readonly GamerSettings _gamerSettings;
        private readonly EmailReminderSettings _settings;

        public EmailReminderService(GameSession gameSession,
                         ISocialNetwork socialNetwork,
                         GamerSettings gamerSettings,
                         EmailReminderSettings settings)
        {
            _gameSession = gameSession;
            _socialNetwork = socialNetwork;
            _gamerSettings = gamerSettings;
            _settings = settings;
        }

        public async Task<bool> ShouldShowAterLucy()
        {
            // True at 0, 7, 14 and other multiples of 7 collected bonuses. Because of &&
            // short-circuiting, the permission check is skipped otherwise.
            return ((int)_gamerSettings.CollectedLucyBonuses % 7) == 0 && await PermissionNeeded();
        }

        public async Task<bool> ShouldShowAfterCoupon()
        {
            return (_gamerSettings.CollectedFacebookCoupons.Value % 5) == 0 && await PermissionNeeded();
        }

        public async Task<bool> ShouldInArena(bool notLogin)
        {
            // Launches since the last launch that had email permission. Example: LaunchCount 10
            // and last 8 gives 2, which qualifies even on login.
            int after = _gamerSettings.LaunchCount.Value - _gamerSettings.LastLaunchWithEmailPermission.Value;
            
            // A value of 3 to 7 qualifies only when notLogin is true, and 8 or more never does;
            // PermissionNeeded is awaited before these tests.
            return await PermissionNeeded() &&
                (after == 2 || ((after >= 3 && after < 8) && notLogin)) &&
                !_settings.HasSeenEmailReminderInSession;
        }

        private async Task<bool> PermissionNeeded()
        {
            // Other login modes never need the prompt, and the social network is not queried for
            // them.
            if (_gameSession.LoginMode != LoginMode.SocialNetwork)
            {
                return false;
            }
            
            return !(await _socialNetwork.HasPermission(SocialNetworkPermission.Email));
        }
    }
}
