/*
 * Runs an optional ILoadJob as a load node. The job is configured through the fluent
 * WithCancelToken and WithJob calls, which must come before Execute. With no job, the node
 * completes at once; with no token set, the job receives the default, non-cancelable token.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils.TaskResultNode;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LoadJobExtender : TaskResultNodeBase
    {
        private CancellationToken _cancellationToken;
        private ILoadJob _job;

        public LoadJobExtender WithCancelToken(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            return this;
        }

        public LoadJobExtender WithJob(ILoadJob job)
        {
            _job = job;
            return this;
        }

        public override async Task Execute()
        {
            await StartLoadJob();
        }

        private Task StartLoadJob()
        {
            return _job != null ? _job.Load(_cancellationToken) : TaskUtils.CompletedTask;
        }
    }
}
