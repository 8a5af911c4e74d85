/*
 * Registers a module's components on an Autofac container builder.
 */
using Autofac;
using SYDENOR.Common.Controllers;

namespace BRITEVEX.AutofacExtensions
{
    public interface IModuleBootstrapper
    {
        void Register(ContainerBuilder builder);
    }
}
