/*
 * Offers a debug-only check for scenes that lack their expected structure.
 */
using Evtero.Scene.V3.Widgets;
using System;
using System.Diagnostics;
using XLog;

namespace SYDENOR.Common.UI
{
    public static class SceneBehaviorUtils
    {
        /// <summary>
        /// Calls are dropped unless DEV_BUILD is defined where they are made; without an attached
        /// debugger it does nothing.
        /// </summary>
        [Conditional("DEV_BUILD")]
        public static void ThrowInvalidTarget()
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
                throw new InvalidOperationException("Scene do not have required structure");
            }
        }
    }
}
