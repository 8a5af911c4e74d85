/*
 * Registers the promo-code API, service, model builder, error popup and commands, plus the binder
 * for the event-bus commands. A feature-based extension receives both a real and a stub service
 * type. The model builder gets the social-network first name for its string constructor arguments.
 */
using System.Reflection;
using Autofac;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Commands;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Shared.API.Model.Promocode;
using BRITEVEX.Shared.PromoCode;
using BRITEVEX.Shared.PromoCode.Command;

namespace BRITEVEX.Arena.CompositionModules
{
	public class PromoCodeModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			builder.RegisterType<PromoCodeApi>().As<IPromoCodeApi>().InstancePerMatchingLifetimeScope("Authenticated");
			// The extension is given the PromoCode feature and both implementations. The choice
			// between them is made inside it, and the result is then scoped to "Authenticated".
			builder.RegisterBasedOnFeature<IPromoCodeService, PromoCodeService, PromoCodeServiceStub>(Segmentation.API.GameFeature.PromoCode)
			       .InstancePerMatchingLifetimeScope("Authenticated");
			// Every constructor parameter of type string receives FirstName, resolved anew at each
			// construction. With two string parameters, both would get the same name.
			builder.RegisterType<PromoCodeModelBuilder>()
			       .WithParameter(isStringParameter,
			                      (pi, c) => c.Resolve<ISocialNetworkProfileProvider>().FirstName);
			builder.RegisterType<ActivatePromoCodeCommand>();
			builder.RegisterType<PromoCodeRefreshAfterPurchaseCommand>();
			builder.RegisterType<PromoCodeErrorPopupController>().ExternallyOwned();
			builder.RegisterType<CreatePromocodeGiftModelsCommand>();
			builder.RegisterType<GetPromoCodeModelsCommand>().AsSelf().As<EventBus.Extensions.Commands.IEventBusCommand>();
			builder.RegisterType<RedeemPromoCodeCommand>().AsSelf().As<EventBus.Extensions.Commands.IEventBusCommand>();
			builder.RegisterType<PromoCodeCommandBinder>().As<EventBus.Extensions.Commands.IEventBusCommandsBinder>().SingleInstance();
		}

		/// <summary>
		/// Only the parameter's type is checked. The component context is ignored.
		/// </summary>
		static bool isStringParameter(ParameterInfo pi, IComponentContext c)
		=> pi.ParameterType == typeof(string);
	}
}
