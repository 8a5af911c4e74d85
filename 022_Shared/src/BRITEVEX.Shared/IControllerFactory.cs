using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared
{
    /// <summary>Creates controllers from a lifetime scope (this factory's own unless another is given), each in a builder.</summary>
    public interface IControllerFactory
    {
        ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null) where T : ControllerBase;

        T CreateSmallController<T>() where T : ControllerBase;
    }
}
