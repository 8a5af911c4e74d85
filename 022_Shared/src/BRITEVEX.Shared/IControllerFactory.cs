using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared
{
	/// <summary>Creates controllers from a lifetime scope (this factory's own unless another is given), each in a builder.</summary>
	public interface IControllerFactory
	{
		ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null) where T : ControllerBase;

		/// <summary>The controller made with one constructor argument handed in, the rest resolved from the scope.</summary>
		ControllerBuilder<T> CreateEx<T, TParam>(TParam parameter, ILifetimeScope scope = null) where T : ControllerBase;

		T CreateSmallController<T>() where T : ControllerBase;
	}
}
