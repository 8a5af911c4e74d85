/*
 * IFullScreen that reports full screen as unavailable and off; the mode methods do nothing, and
 * this class never raises ModeChanged.
 */
using System;

namespace SYDENOR.Common.Env
{
    public class NoFullScreen : IFullScreen
    {
        public bool IsFullScreenEnabled => false;

        public bool IsFullScreenMode => false;

        public void EnterFullSreenMode()
        {
        }

        public void ExitFullScreenMode()
        {
        }

        public event Action<bool> ModeChanged;
    }
}
