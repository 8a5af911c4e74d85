/*
 * Runs a relogin tagged with a source string and exposes the time of the last successful relogin.
 */
using System;
using System.Threading.Tasks;
using SocialNetwork.Features;

namespace BRITEVEX.Arena.Login
{
    public interface IReloginExecutor
    {
        Task Execute(string source);

        DateTime LastSuccessfulReloginTime { get; }
    }
}
