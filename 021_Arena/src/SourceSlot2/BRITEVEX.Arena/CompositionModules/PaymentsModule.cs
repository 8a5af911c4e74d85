/*
 * Registers the payment pipeline: payment system and flow, popups, recovery services and monitor,
 * facelift payment-page services, purchase verification, and stub providers for settings popups,
 * SKU types and purchase observers. Most services live once per "Authenticated" scope. The
 * transaction status builder, the SKU stub and the recovery settings are container-wide, and the
 * remaining commands and builders are created per resolve. Register is virtual, so a derived
 * module can replace or add registrations.
 */
using Autofac;
using Core;
using Core.Settings;
using Core.Storage;
using DynamicConfig;
using InAppPurchases;
using InAppPurchases.API.InGame.Extra.Service;
using OnePF;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Payments.API.Benefits;
using BRITEVEX.Payments.API.Contracts.Benefits;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Contracts.Controller;
using BRITEVEX.Payments.API.Contracts.Monitors;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.ServiceView.Contracts.Orders;
using SM.PaymentPageFacelift.Command;
using SM.PaymentPageFacelift.Model.PresentationBuilder;
using SM.PaymentPageFacelift.Model.ValueCalculators;
using SM.PaymentPageFacelift.Model.ValueCalculators.Mappers;
using SM.PaymentPageFacelift.Service;
using BRITEVEX.Payments.Contracts;
using SM.PaymentsWebView.Common.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Command;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.Service.Recovery;

namespace BRITEVEX.Arena.CompositionModules
{
	public class PaymentsModule : IModuleBootstrapper
	{
		#region Public methods

		public virtual void Register(ContainerBuilder builder)
		{
			builder.RegisterType<PaymentRecoveryService>().InstancePerMatchingLifetimeScope("Authenticated");
			// Container-wide, so a single builder is shared across all "Authenticated" scopes.
			builder.RegisterType<TransactionStatusModelBuilder>().SingleInstance();

			// The monitor's key-value storage sits in a per-user folder: the "GameDirectory"
			// subdirectory named "Payments_" plus GameSession's user id. For example, user id 1234
			// gives "Payments_1234". The typed parameter supplies that directory as the storage's
			// IDirectory argument. Keeping the monitor per "Authenticated" scope ties it to that
			// scope's user.
			builder.Register(ctx => new PaymentRecoverMonitor(ctx.Resolve<IPaymentService<PaymentExtra>>(),
			                                                  ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory),
			                                                                                                   ctx.ResolveNamed<IDirectory>(
			                                                                                                                                "GameDirectory")
			                                                                                                      .Subdirectory(
			                                                                                                                    "Payments_" +
			                                                                                                                    ctx.Resolve<GameSession>()
			                                                                                                                       .Session.UserId))),
			                                                  ctx.Resolve<RenvatraAnalytics>()))
			       .As<IPaymentRecoverMonitor>()
			       .InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentSystem>().As<IPaymentSystem>().InstancePerMatchingLifetimeScope("Authenticated");
			// No lifetime is given, so Autofac's default makes a new command per resolve.
			builder.RegisterType<CheckPurchaseWithSecondCurrencyAvailabilityCommand>();
			builder.RegisterType<PaymentFlow>().As<IPaymentFlow>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentExtraPreparer>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentSettings>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentPopups>().As<IPaymentPopups>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentSuccessPopupParametersBuilder>().As<IPaymentSuccessPopupParametersBuilder>();
			builder.RegisterType<PaymentsEventStreamService>().InstancePerMatchingLifetimeScope("Authenticated");
			// Both config values are read once, when the single instance is first resolved. Later
			// config changes do not reach this object.
			builder.Register(c => new PaymentRecoverySettings(c.Resolve<IDynamicConfig>().Get<bool>("payments:continuous_recovery_enabled"),
			                                                  c.Resolve<IDynamicConfig>().Get<int>("payments:continuous_recovery_interval")))
			       .SingleInstance();
			// The facelift implementations fill the bonus-indicator, coin-cost and gems-page
			// interfaces.
			builder.RegisterType<PaymentPageFaceliftAfterPurchaseBonusIndicatorsService>()
			       .As<IAfterPurchaseBonusIndicatorsService>()
			       .InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentPageFaceliftCoinsCostsMonitor>()
			       .As<ICoinsCostsMonitor>()
			       .InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<OpenGemsPaymentPageFaceliftCommand>().As<IOpenGemsPageCommand>()
			       .InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<BRITEVEX.Arena.Benefits.ExtraBenefitsFlow>().As<IExtraBenefitsFlow>();
			builder.RegisterType<ShowPaymentSettingsPopupCommand>();
			builder.RegisterType<PaymentSettingsPopupProviderStub>().As<IPaymentSettingsPopupProvider>()
			       .InstancePerMatchingLifetimeScope("Authenticated");
			// The stub is shared container-wide as the only ISkuTypeProvider registered here.
			builder.RegisterType<SkuTypeProviderStub>().As<ISkuTypeProvider>().SingleInstance();

			builder.RegisterType<PaymentsRecoverySettings>().As<IPaymentsRecoverySettings>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<PaymentsRecoveryRunService>().As<IPaymentsRecoveryRunService>().InstancePerMatchingLifetimeScope("Authenticated");
			// Verification is registered for the InternalPurchase and PaymentExtra pairing. Both
			// the stub observer and the verifier are created anew per resolve.
			builder.RegisterType<VerifyPurchaseObserverStub<InternalPurchase, PaymentExtra>>().As<IVerifyPurchaseObserver<InternalPurchase, PaymentExtra>>();
			builder.RegisterType<PaymentVerifier<InternalPurchase>>().As<IPaymentVerifier<InternalPurchase, PaymentExtra>>();
			builder.RegisterType<InternalPaymentService>();
			builder.RegisterType<CanceledTransactionsListener>().InstancePerMatchingLifetimeScope("Authenticated");
			// The handler resolves CanceledTransactionsListener and discards it, which only
			// ensures the listener exists in the current "Authenticated" scope. Later runs in that
			// scope reuse the same listener, and running outside such a scope fails.
			builder.OnComponentActivating<InternalPaymentService>(e =>
			                                                      {
				                                                      e.Context.Resolve<CanceledTransactionsListener>();
			                                                      });
		}

		#endregion
	}
}
