/*
 * Plain holder of the four path strings that Directories opens through storage.
 */
namespace SYDENOR.Common.Env
{
    public class Paths
    {
        public string Game;
        public string Cache;
        public string Logs;
        public string CrashReports;

        public Paths()
        {
        }
    }
}
