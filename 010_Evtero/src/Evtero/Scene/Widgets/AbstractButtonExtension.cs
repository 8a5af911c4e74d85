/*
 * Packs a button's pressed and enabled flags into one integer state code; for example, enabled and
 * pressed gives 1 | 2 = 3.
 */
using System;

namespace Evtero.Scene.Widgets
{
    public static class AbstractButtonExtension
    {
        [Flags]
        public enum States
        {
            Invalid = 255,

            Pressed = 0x001,

            Enable = 0x002
        }

        public static int GetState(this AbstractButton button)
        {
            return Convert.ToInt32(button.Down) | (Convert.ToInt32(button.Enable) << 1);
        }
    }
}
