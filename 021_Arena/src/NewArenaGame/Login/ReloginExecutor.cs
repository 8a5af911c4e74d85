/*
 * Relogin executor that performs no relogin: Execute returns an already completed task, and
 * LastSuccessfulReloginTime always reports DateTime.MinValue.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using BRITEVEX.Relogin.API;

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
