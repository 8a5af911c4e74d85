/*
 * Marks the load-screen popups settings as ready to show and returns a task that has already
 * completed. Nothing in this step ever sets the flag back to false.
 */
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils.TaskResultNode;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class TriggerLoadingPopupsExtender : TaskResultNodeBase
    {
        private readonly LoadScreenPopups.ILoadScreenPopupsSettings _settings;

        public TriggerLoadingPopupsExtender(LoadScreenPopups.ILoadScreenPopupsSettings settings)
        {
            _settings = settings;
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TriggerLoadingPopupsExtender));
        
        public override Task Execute()
        {
            Log.Info("Triggering ready to show.");
            _settings.IsReadyToShow = true;
            return TaskUtils.CompletedTask;
        }
    }
}
