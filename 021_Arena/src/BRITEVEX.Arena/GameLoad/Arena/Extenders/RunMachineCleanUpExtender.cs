/*
 * Runs machine clean-up passes over all games during load, driven by the segmentation profile and
 * the games repository published earlier. The MachinesCleaner pass depends on both its feature and
 * the settings; the obsolete-machine pass depends only on its feature. Any exception in either
 * pass is logged and swallowed, so the load continues.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Machines.Cleaner;
using XLog;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Segmentation.API;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class RunMachineCleanUpExtender : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RunMachineCleanUpExtender));

        private readonly IGamerSettings _gamerSettings;
        private readonly MachinesCleanerSettings _machinesCleanerSettings;
        private readonly MachinesCleaner _machinesCleaner;
        private readonly ObsoleteMachinesCleaner _obsoleteMachinesCleaner;

        public RunMachineCleanUpExtender(IGamerSettings gamerSettings,
                                         MachinesCleanerSettings machinesCleanerSettings,
                                         MachinesCleaner machinesCleaner,
                                         ObsoleteMachinesCleaner obsoleteMachinesCleaner)
        {
            _gamerSettings = gamerSettings;
            _machinesCleanerSettings = machinesCleanerSettings;
            _machinesCleaner = machinesCleaner;
            _obsoleteMachinesCleaner = obsoleteMachinesCleaner;
        }

        private void RunMachinesCleaner(SegmentationProfile featuresModel, GamesRepository gamesRepository)
        {
            try
            {
                // A null profile or repository throws inside the try and ends up as a logged
                // error.
                var isMachinesCleanerFeature = featuresModel.Contains(GameFeature.MachinesCleaner);
                if (isMachinesCleanerFeature)
                {
                    // && binds tighter than ||. With the cleaner settings disabled, the cleaner
                    // runs regardless; with them enabled, it runs only if the gamer turned on
                    // automatic deletion. For example, settings enabled with the gamer option off
                    // means no run.
                    if ((bool)_gamerSettings.DeleteGamesAutomaticallyEnabled && _machinesCleanerSettings.IsSettingsEnabled 
                                                                    || _machinesCleanerSettings.IsSettingsEnabled == false)
                    {
                        _machinesCleaner.RunCleaner(gamesRepository.All);
                    }                    
                }

                // Checked independently of the first pass, but because both share one try, an
                // exception in the first pass skips this one.
                var isObsoleteMachinesCleanerFeature = featuresModel.Contains(GameFeature.ObsoleteMachinesCleaner);
                if (isObsoleteMachinesCleanerFeature)
                {
                    _obsoleteMachinesCleaner.RunCleaner(gamesRepository.All);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to clean-up the machines.", ex);
            }
        }

        public override Task Execute()
        {
            var featuresModel = GetResult("SegmentationProfile") as SegmentationProfile;
            var gamesRepository = GetResult("GamesRepository") as GamesRepository;
            RunMachinesCleaner(featuresModel, gamesRepository);
            
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
