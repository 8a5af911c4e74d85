/*
 * Builds the auto-login settings from dynamic config values, and decides per user whether a
 * relogin is forced.
 */
using System;
using DynamicConfig;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Relogin.Model;

namespace BRITEVEX.Shared.Login
{
  public class AutoLoginSettings : IAutoLoginSettings
  {
    public readonly bool ForceRelogin;
    public readonly bool ShowForceReloginPopup;
    public readonly TimeSpan Timeout;

    bool IAutoLoginSettings.ForceRelogin => ForceRelogin;
    bool IAutoLoginSettings.ShowForceReloginPopup => ShowForceReloginPopup;
    TimeSpan IAutoLoginSettings.Timeout => Timeout;

    public AutoLoginSettings(IDynamicConfig dynamicConfig, GameSession gameSession)
    {
      int configuredPercent = dynamicConfig.Get<int>("auto_login:force_relogin_percent");
      int forceReloginPercent = Math.Min(100, Math.Max(0, configuredPercent));
      long userIdNumber;
      // If parsing fails, userIdNumber stays 0, so the user is forced whenever the percent is
      // above 0. For example, user id 12345 gives 45, which is forced only when the percent is at
      // least 46.
      long.TryParse(gameSession.Session.UserId, out userIdNumber);
      this.ForceRelogin = (double) (userIdNumber % 100L) < (double) forceReloginPercent;
      this.ShowForceReloginPopup = dynamicConfig.Get<bool>("auto_login:show_force_relogin_popup");
      this.Timeout = TimeSpan.FromMinutes((double) dynamicConfig.Get<int>("auto_login:timeout"));
    }
  }
}
