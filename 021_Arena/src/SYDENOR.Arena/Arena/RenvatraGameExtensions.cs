/*
 * Shuts the game down by calling OnBeforeClose and then Dispose. It returns true only if both
 * finish, and false for a null or already disposed game or when either call throws, in which case
 * the exception is logged.
 */
using System;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena
{
    public static class RenvatraGameExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RenvatraGame");

        public static bool TryTerminateApp(this RenvatraGame game)
        {
            if (game == null || game.IsDisposed)
            {
                return false;
            }

            try
            {
                game.OnBeforeClose();
                game.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(LogCategory.Application, "Couldn't terminate the app: " + ex);
                return false;
            }
        }
    }
}
