using System;

namespace BRITEVEX.Relogin.Model
{
    /// <summary>
    /// The automatic relogin's settings from the dynamic config (auto_login:*), as the relogin conveyor step and the
    /// session monitor read them: whether this user is forced to relogin (a percent of the users), whether a popup tells
    /// of it, and the idle time after which the next request logs in again. AutoLoginSettings is the one built.
    /// </summary>
    public interface IAutoLoginSettings
    {
        bool ForceRelogin { get; }

        bool ShowForceReloginPopup { get; }

        TimeSpan Timeout { get; }
    }
}
