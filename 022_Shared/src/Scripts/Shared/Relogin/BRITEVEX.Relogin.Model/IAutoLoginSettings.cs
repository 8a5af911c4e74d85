/*
 * Read-only settings contract made of two relogin flags and a TimeSpan timeout.
 */
using System;

namespace BRITEVEX.Relogin.Model
{
    public interface IAutoLoginSettings
    {
        bool ForceRelogin { get; }

        bool ShowForceReloginPopup { get; }

        TimeSpan Timeout { get; }
    }
}
