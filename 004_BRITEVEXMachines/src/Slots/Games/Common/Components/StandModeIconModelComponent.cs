/*
 * Prefixes the base icon and sound paths with the StandMode subfolders; a null or empty subfolder
 * leaves the base path unchanged.
 */
using System.IO;
using SYDENOR.Common;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class StandModeIconModelComponent : IconModelComponent
    {
        public override string IconsPath
        {
            get
            {
                var subfolder = string.IsNullOrEmpty(StandMode.IconsSubfolder)
                    ? string.Empty
                    : StandMode.IconsSubfolder + "/";
                // Path.Combine with an empty first part returns the base path as is. With a
                // subfolder "stand" and a base path "icons", the result is "stand/icons".
                return Path.Combine(subfolder, base.IconsPath);
            }
        }

        public override string SoundsPath
        {
            get
            {
                var subfolder = string.IsNullOrEmpty(StandMode.SoundsSubfolder)
                    ? string.Empty
                    : StandMode.SoundsSubfolder + "/";
                return Path.Combine(subfolder, base.SoundsPath);
            }
        }
    }
}
