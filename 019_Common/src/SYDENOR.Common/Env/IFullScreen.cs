using System;

namespace SYDENOR.Common.Env
{
    /// <summary>The platform's full-screen mode.</summary>
    public interface IFullScreen
    {
        event Action<bool> ModeChanged;

        bool IsFullScreenEnabled { get; }

        bool IsFullScreenMode { get; }

        void EnterFullSreenMode();

        void ExitFullScreenMode();
    }
}
