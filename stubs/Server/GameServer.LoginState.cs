// Stand-in for the game's servers, what the login answers beside the session: the welcome bonus of a new player's first
// login (and the status bonus its tier adds), the registration reminder's settings (whether the player is joined to a
// social account, the reminders' cool-downs in minutes, the last reminder's time, which UPDATE_REMINDER_TS sets) and
// the TRS state (GameServer.Tiers.cs).
using System;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int ReminderCoolDownMinutes = 24 * 60;
        public const int NewUserReminderCoolDownMinutes = 60;
        public const int NewUserDays = 3;

        private string LoginAnswer(Player player)
        {
            var welcomeBonus = player.WelcomeBonus;
            player.WelcomeBonus = 0;
            var statusBonus = StatusBonus(player, welcomeBonus);
            player.Balance += statusBonus;
            return Json(new
            {
                sessionToken = player.SessionToken,
                refreshToken = player.RefreshToken,
                welcome_bonus = welcomeBonus,
                is_associated = player.SocialId != null,
                cool_down = ReminderCoolDownMinutes,
                last_reminder_ts = player.LastReminderTs,
                the_new_user_cool_down = NewUserReminderCoolDownMinutes,
                the_new_user_up_to_days = NewUserDays,
                trs_state = true,
                session_type = RegularSession,
                user_registration_state = RegistrationState,
                status_bonus = statusBonus
            });
        }

        private string UpdateReminder(Player player)
        {
            player.LastReminderTs = new DateTimeOffset(Clock()).ToUnixTimeSeconds();
            return MainResult(new { last_reminder_ts = player.LastReminderTs });
        }
    }
}
