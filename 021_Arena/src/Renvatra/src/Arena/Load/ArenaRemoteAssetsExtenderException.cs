/*
 * Exception type built on the application's AppException, carrying a message and an optional inner
 * cause.
 */
using System;
using Core;

namespace BRITEVEX.Arena.Load
{
    public class ArenaRemoteAssetsExtenderException:AppException
    {
        public ArenaRemoteAssetsExtenderException(string message, Exception inner = null) : base(message, inner)
        {
        }

    }
}
