/*
 * Lets a module add its Autofac registrations to a builder for a named scope.
 */
using Autofac;

namespace BRITEVEX.Orchestrator.Registration
{
    public interface IRestartableModuleBootstrapper
    {
        void Register(string scope, ContainerBuilder builder);
    }
}
