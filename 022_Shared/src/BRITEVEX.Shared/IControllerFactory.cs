/*
 * Contract for creating controllers. The CreateEx overloads return builders, optionally with one
 * typed parameter and an Autofac lifetime scope that defaults to null. CreateSmallController
 * returns a finished instance.
 */
using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared
{
	public interface IControllerFactory
	{
		ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null) where T : ControllerBase;

		ControllerBuilder<T> CreateEx<T, TParam>(TParam parameter, ILifetimeScope scope = null) where T : ControllerBase;

		T CreateSmallController<T>() where T : ControllerBase;
	}
}
