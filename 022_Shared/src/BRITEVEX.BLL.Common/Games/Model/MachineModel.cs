/*
 * Turns a raw MachineDto into the flags, resource path and level rule that the GameModel
 * constructor reads. The resource path depends on the version's major number and the locale.
 * Entries in validationInfo, keyed by integer, set the developer, maintenance, upcoming,
 * minimum-version, open-to-all and level settings.
 */
using System;
using RemoteResources;

namespace BRITEVEX.Games.API.Model
{
    public class MachineModel
    {
        public bool IsDeveloperMode;
        public bool IsMaintenance;
        public bool IsUpcomingGame;
        public bool OpenToAll;
        /// <summary>
        /// Defaults to true, so a machine without a level rule still opens by level with LevelType
        /// left at 0, which the GameModel constructor treats as unlocked at any level of 0 or more.
        /// </summary>
        public bool OpenByLevel = true;
        public string ResourceFile;
        public int LevelType;
        public int MachineId;
        public int ResourceId;
        public string MachineName;
        public string ResourceVersion;
        public string MinAppVersion;
        public bool IsOpen;
        public string Locale;

        public MachineModel()
        {
        }

        public MachineModel(MachineDto machine)
        {
            IsOpen = machine.open;
            MachineId = machine.id;
            ResourceId = machine.resourceId;
            MachineName = machine.name;
            ResourceVersion = machine.resourceVersion;
            Locale = machine.Locale;

            ResourceFile = "game" + machine.resourceId + "/game" + machine.resourceId + ".zip";

            // Throws for a null or malformed resourceVersion. Resource 500 with version "2.3"
            // gives "game500/2.3/game500.zip", or "game500/2.3/de/game500.zip" with locale "de";
            // version "1.4" gives "game500/game500.zip".
            var version = new Version(ResourceVersion);
            if (version.Major > 1)
            {
                if (string.IsNullOrEmpty(Locale))
                {
                    ResourceFile = "game" + machine.resourceId + "/" + ResourceVersion + "/game" + machine.resourceId + ".zip";
                }
                else
                {
                    ResourceFile = "game" + machine.resourceId + "/" + ResourceVersion + "/" + Locale + "/game" + machine.resourceId +
                                   ".zip";
                }
            }
            else
            {
                ResourceFile = "game" + machine.resourceId + "/game" + machine.resourceId + ".zip";
            }
            
            if (machine.validationInfo != null)
            {
                foreach (var cond in machine.validationInfo.Keys)
                {
                    var vi = machine.validationInfo[cond];

                    // Key 1 reads actual as an integer and sets at most one of three state flags;
                    // values other than 2, 3 and 4 set nothing, and int.Parse throws on
                    // non-numeric text.
                    if (cond == 1)
                    {
                        var type = int.Parse(vi.actual);
                        if (type == 2)
                        {
                            IsDeveloperMode = true;
                        }
                        else if (type == 3)
                        {
                            IsMaintenance = true;
                        }
                        else if (type == 4)
                        {
                            IsUpcomingGame = true;
                        }
                    }
                    else if (cond == 2)
                    {
                        MinAppVersion = vi.expected;
                    }
                    else if (cond == 3)
                    {
                        // Only the presence of key 3 matters; its strings are not read.
                        OpenToAll = true;
                    }
                    else if (cond == 4)
                    {
                        // Key 4 reads the required level from expected; keys other than 1 to 4 are
                        // ignored.
                        LevelType = int.Parse(vi.expected);
                        OpenByLevel = true;
                    }
                }
            }
        }
    }
}
