/*
 * Creates controller builders for a controller type, optionally in a given Autofac scope, with no
 * parameter, an object one or a typed one.
 */
using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.AutofacExtensions.Factories
{
	public interface IControllerFactory
	{
		ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null) where T : ControllerBase;
		/// <summary>
		/// A call with one ILifetimeScope argument resolves to the scope-only overload, not to this
		/// one.
		/// </summary>
		ControllerBuilder<T> CreateEx<T>(object parameter, ILifetimeScope scope = null) where T : ControllerBase;
		ControllerBuilder<T> CreateEx<T, TParam>(TParam parameter, ILifetimeScope scope = null) where T : ControllerBase;
	}

	public interface IControllerFactoryAware
	{
		IControllerFactory ControllerFactory { get; }
	}
}
