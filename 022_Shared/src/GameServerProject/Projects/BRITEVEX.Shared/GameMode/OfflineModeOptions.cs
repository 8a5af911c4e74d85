/*
 * Carries offline-mode settings. A positive game id switches the mode on and records the id, the
 * full-offline flag and W4; any other id leaves the mode off.
 */
namespace BRITEVEX.Shared.GameMode
{
    public class OfflineModeOptions
    {
        public bool On;
        public bool FullOffline;
        public int GameId;
        public bool IsLogin;
        /// <summary>
        /// Static, so it is shared by all instances.
        /// </summary>
        public static bool IsFullResponse = false;
        public string W4;

        public OfflineModeOptions()
        {
            On = false;
        }

        public OfflineModeOptions(int gameId, bool offline = false, string w4="")
        {
            if (gameId > 0)
            {
                On = true;
                GameId = gameId;
                FullOffline = offline;
                W4 = w4;
            }
            else
            {
                On = false;
            }
        }
    }
}
