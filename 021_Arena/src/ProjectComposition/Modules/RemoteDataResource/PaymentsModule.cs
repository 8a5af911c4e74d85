/*
 * Registers the payment components, most of them once per authenticated lifetime scope, so each
 * logged-in session gets its own set, while the logger is shared container-wide. The recover
 * monitor is built by hand so its key-value storage sits in a per-user subdirectory.
 */
using System;
using Autofac;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using Evtero;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Service;
using Autofac.Core;
using SyncPclStorage;

namespace BRITEVEX.Arena.BootstrapperModules
{
    public class PaymentsModule : Module
    {
        /// <summary>
        /// Storage lives under GameDirectory in "Payments_" plus the session's user id, e.g. user
        /// id 42 gives "Payments_42". Users on one device therefore keep separate records, and a
        /// GameSession must be resolvable from the current scope.
        /// </summary>
        private static readonly Func<IComponentContext, PaymentRecoverMonitor> PaymentRecoverMonitorFunc = (ctx) =>
            new PaymentRecoverMonitor(
                ctx.Resolve<IPaymentService>(),
                ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof(IDirectory), ctx.ResolveNamed<IDirectory>("GameDirectory").Subdirectory("Payments_"+ ctx.Resolve<BRITEVEX.Shared.Common.Model.GameSession>().Session.UserId))),
                ctx.Resolve<BRITEVEX.Shared.Analytics.RenvatraAnalytics>());

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(PaymentRecoverMonitorFunc).InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            builder.RegisterType<PaymentSystem>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            builder.RegisterType<PaymentFlow>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            // One registration with two services, so within a scope PaymentApi and IPaymentApi
            // resolve to the same instance.
            builder.RegisterType<PaymentApi>().AsSelf().As<IPaymentApi<Shared.Payments.Model.TransactionStatusResponse>>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            builder.RegisterType<PaymentSettings>().AsSelf().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
            builder.RegisterType<PaymentLogger>().As<InAppPurchases.IPaymentLogger>().SingleInstance();
            builder.RegisterType<PaymentPopups>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
        }
    }
}
