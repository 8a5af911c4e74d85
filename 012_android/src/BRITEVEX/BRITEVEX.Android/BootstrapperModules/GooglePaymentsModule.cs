/*
 * Registers the Google Play payment pipeline in the Autofac container, after the registrations of
 * the base PaymentsModule. The billing, observer and purchase services are single instances for
 * the whole container. The payment service, verifier, factory and storage are tied to the lifetime
 * scope tagged "Authenticated", so they can only be resolved inside such a scope, once per scope.
 * Payment storage is built per user, in a subdirectory of the "GameDirectory" directory.
 */
using Autofac;
using InAppPurchases;
using InAppPurchases.Android.Common;
using InAppPurchases.GooglePlay;
using SYDENOR.Common.Env;
using BRITEVEX.Android.Payments;
using BRITEVEX.Arena.BootstrapperModules;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using Autofac.Builder;

namespace BRITEVEX.Android.BootstrapperModules
{
	public class GooglePaymentsModule : PaymentsModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			// Base registrations run first, so a registration below for the same service wins
			// under Autofac's default of using the last registration.
			base.Load(builder);
            
			builder.RegisterType<PaymentContext<Payment<GooglePlayPurchase>, GooglePlayPurchase>>().SingleInstance().AsSelf();

			// One singleton serves both observer interfaces, so resolving either one returns the
			// same object.
			builder.RegisterType<GooglePlayPurchaseObserver>()
				.As<IGooglePlayPurchaseObserver>()
				.As<IPurchaseObserver>()
				.SingleInstance();

			builder.RegisterType<ServiceConnectionLogger>()
				.As<IServiceConnectionLogger>()
				.SingleInstance();

			builder.RegisterType<GooglePlayBillingService>()
				.SingleInstance()
				.AsSelf();

			builder.RegisterType<GooglePlayPurchaseService>()
				.As<IPurchaseService<GooglePlayPurchase>>()
				.SingleInstance();

			builder.RegisterType<GooglePlayPaymentService>()
				.As<IPaymentService>()
				.InstancePerMatchingLifetimeScope("Authenticated");

			builder.RegisterType<GooglePlayPaymentVerifier>()
				.As<IPaymentVerifier<Payment<GooglePlayPurchase>, GooglePlayPurchase, TransactionStatusResponse>>()
				.InstancePerMatchingLifetimeScope("Authenticated");

			builder.RegisterType<PaymentFactory<GooglePlayPurchase>>()
				.As<IPaymentFactory<Payment<GooglePlayPurchase>, GooglePlayPurchase>>()
				.InstancePerMatchingLifetimeScope("Authenticated");

			builder.Register(ctx =>
			{
				var session = ctx.Resolve<GameSession>();
				var storage = ctx.ResolveNamed<SyncPclStorage.IDirectory>("GameDirectory");

				// The key-value storage is resolved with a typed directory parameter, so for user
				// id 42 the payments live under Payments_42, kept apart from other users' data.
				return new PaymentStorage<GooglePlayPurchase>(ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(SyncPclStorage.IDirectory), storage.Subdirectory($"Payments_{session.Session.UserId}"))));
			})
				.As<IPaymentStorage<Payment<GooglePlayPurchase>, GooglePlayPurchase>>()
				.InstancePerMatchingLifetimeScope("Authenticated");

		}
	}
}
