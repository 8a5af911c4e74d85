using System;
using System.Threading.Tasks;
using Core.Utils;

namespace BRITEVEX.Arena.Login
{
    public class RelolginExecutorStub : IReloginExecutor
    {
        public Task Execute(string source)
        {
            return TaskUtils.CompletedTask;
        }

        public DateTime LastSuccessfulReloginTime => DateTime.MinValue;
    }
}
