using System;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena
{
    // Closing the app from a controller (LottoBonusControllerBase's terminate message): the game tells its listeners it
    // closes (OnBeforeClose) and disposes itself, as the platform does when the app is closed.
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
