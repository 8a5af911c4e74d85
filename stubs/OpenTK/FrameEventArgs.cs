// Stand-in for OpenTK's FrameEventArgs (OpenTK-1.0): the time since the previous frame of a game view.
using System;

namespace OpenTK
{
    public class FrameEventArgs : EventArgs
    {
        public FrameEventArgs(double elapsed)
        {
            Time = elapsed;
        }

        public double Time { get; set; }
    }
}
