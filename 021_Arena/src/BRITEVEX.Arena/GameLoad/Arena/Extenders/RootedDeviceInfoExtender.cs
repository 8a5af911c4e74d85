/*
 * Sends rooted-device information through the log sender when the load node runs, synchronously,
 * then returns a finished task.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class RootedDeviceInfoExtender : TaskResultNodeBase
    {
        private readonly IGamerSettings _gamerSettings;
        private readonly IRootedInfoLogSender _rootedInfoLogSender;

        public RootedDeviceInfoExtender(IGamerSettings gamerSettings, IRootedInfoLogSender rootedInfoLogSender)
        {
            _gamerSettings = gamerSettings;
            _rootedInfoLogSender = rootedInfoLogSender;
        }

        public override Task Execute()
        {
            SendLogOnce();
            return Task.FromResult(Task.CompletedTask);
        }

        /// <summary>
        /// Has no guard of its own: Send is called each time Execute runs.
        /// </summary>
        private void SendLogOnce()
        {
            _rootedInfoLogSender.Send();
        }        
    }
}
