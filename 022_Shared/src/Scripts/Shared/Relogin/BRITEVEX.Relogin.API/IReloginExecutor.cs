/*
 * Runs a relogin for a named source and exposes the time of the last successful one.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Relogin.API
{
    public interface IReloginExecutor
    {
        Task Execute(string source);

        DateTime LastSuccessfulReloginTime { get; }
    }
}
