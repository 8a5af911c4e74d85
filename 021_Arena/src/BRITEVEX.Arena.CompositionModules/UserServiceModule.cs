/*
 * Registers the login and registration services in Autofac, handing each of the four the request
 * conveyor registered under the name "Unwired".
 */
using ApiCommunication.API.Infra.Conveyor;
using Autofac;
using Autofac.Core;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.UserService.Service;

namespace BRITEVEX.Arena.CompositionModules
{
	public class UserServiceModule : IModuleBootstrapper
	{
		/// <summary>
		///     Регистрация зависимостей модуля
		/// </summary>
		/// <param name="builder">контейнер для внедрения сервисов</param>
		public void Register(ContainerBuilder builder)
		{
			// Only constructor parameters of type IRequestConveyor get the named conveyor, so
			// resolution fails if nothing is registered as "Unwired".
			builder.RegisterType<LoginService>()
				.As<ILoginService>()
				.WithParameter(ResolvedParameter.ForNamed<IRequestConveyor>("Unwired"));
			
			builder.RegisterType<MobileRegistrationService>()
				.As<IMobileRegistrationService>()
				.WithParameter(ResolvedParameter.ForNamed<IRequestConveyor>("Unwired"));

			builder.RegisterType<OneRegistrationService>()
				.As<IOneRegistrationService>()
				.WithParameter(ResolvedParameter.ForNamed<IRequestConveyor>("Unwired"));

			builder.RegisterType<FbRegistrationService>()
				.As<IFbRegistrationService>()
				.WithParameter(ResolvedParameter.ForNamed<IRequestConveyor>("Unwired"));

			// One shared instance per lifetime scope tagged "Authenticated"; resolving it outside
			// such a scope throws.
			builder.RegisterType<LoginServiceAdapter>()
				.InstancePerMatchingLifetimeScope("Authenticated");

			// Resolvable only as its concrete type, with a new instance per resolution.
			builder.RegisterType<UserServiceFeatureFilter>();
		}
	}
}
