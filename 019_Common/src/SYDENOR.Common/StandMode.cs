using Evtero;

namespace SYDENOR.Common
{
    /// <summary>
    /// Stand (single-machine) mode settings as the machines read them. The switch itself is set by
    /// BRITEVEX.Shared.StandMode.SetStandModeConfiguration, so both generations see one state.
    /// </summary>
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
