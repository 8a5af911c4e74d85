/*
 * Orientation flags, with the portrait bits at 0 and 1 and the landscape bits at 3 and 4; bit 2 is
 * not used. Each Sensor value ORs its pair, so All is 1 + 2 + 8 + 16 = 27.
 */
using System;

namespace Evtero.Graphics
{
    [Flags]
    public enum ScreenOrientation
    {
        Unsupported = 0,
        PortraitUp = 1 << 0,
        PortraitDown = 1 << 1,
        PortraitSensor = (1 << 0) | (1 << 1),
        LandscapeRight = 1 << 3,
        LandscapeLeft = 1 << 4,
        LandscapeSensor = (1 << 3) | (1 << 4),
        All = (1 << 0) | (1 << 1) | (1 << 3) | (1 << 4),

        // value chosen
        Portrait = PortraitSensor,
        /// <summary>
        /// Landscape equals LandscapeSensor, which is 24.
        /// </summary>
        Landscape = LandscapeSensor
    }
}
