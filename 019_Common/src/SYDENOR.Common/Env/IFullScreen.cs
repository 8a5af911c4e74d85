/*
 * Full-screen control: capability and current-mode flags, enter and exit calls, and a ModeChanged
 * event carrying a bool.
 */
using System;

namespace SYDENOR.Common.Env
{
    public interface IFullScreen
    {
        event Action<bool> ModeChanged;

        bool IsFullScreenEnabled { get; }

        bool IsFullScreenMode { get; }

        void EnterFullSreenMode();

        void ExitFullScreenMode();
    }
}
