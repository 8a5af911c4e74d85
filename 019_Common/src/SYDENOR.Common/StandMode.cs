/*
 * Stand-mode settings: mutable subfolder names and a 5-by-3 slot size, with On read from a shared
 * StandMode flag.
 */
using Evtero;

namespace SYDENOR.Common
{
    public static class StandMode
    {
        public static string IconsSubfolder;
        public static string SoundsSubfolder;
        public static Size SlotSize = new Size(5, 3);

        public static bool On
        {
            get { return BRITEVEX.Shared.StandMode.On; }
        }
    }
}
