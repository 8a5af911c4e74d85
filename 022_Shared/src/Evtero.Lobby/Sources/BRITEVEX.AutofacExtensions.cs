using System;
using System.Linq;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.AutofacExtensions {

    public static class AutofacExtensions {
        private static readonly Logger Log = LogManager.Default.GetLogger("AutofacExtensions");

        public static void Register(this IComponentContext context, Action<ContainerBuilder> regAction) {
            var builder = new ContainerBuilder();
            regAction(builder);
            builder.Update(context.ComponentRegistry);
        }

        /// <summary>
        /// Registers an instance of <see cref="IModuleBootstrapper"/> with the container.
        /// </summary>
        /// <param name="builder">The instance of container builder</param>
        /// <param name="moduleBootstrapper"> Module bootstrapper instance</param>
        public static void RegisterModule(this ContainerBuilder builder, IModuleBootstrapper moduleBootstrapper) {
            moduleBootstrapper.Register(builder);
        }

        /// <summary>
        /// Register one implementation of interface <see cref="T"/> or alternative, based on feature existence in feature provider
        /// </summary>
        /// <typeparam name="T">Type of interface to register with</typeparam>
        /// <typeparam name="TEnabled">Type to register in case feature exists</typeparam>
        /// <typeparam name="TDisabled">Type to register in case features does not exist</typeparam>
        /// <param name="builder">The instance of container builder</param>
        /// <param name="feature">The specified feature on which registration depends</param>
        public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> RegisterBasedOnFeature<T, TEnabled, TDisabled>(
            this ContainerBuilder builder,
            GameFeature feature) where TEnabled : T where TDisabled : T {
            builder.RegisterType<TEnabled>().ExternallyOwned();
            builder.RegisterType<TDisabled>().ExternallyOwned();
            return builder.Register(ctx => ctx.Resolve<IFeatureProvider>().IsSegmentIdEnabled(feature) ? (T)ctx.Resolve<TEnabled>() : (T)ctx.Resolve<TDisabled>());
        }

        /// <summary>
        /// Register one implementation of interface <see cref="T"/> or alternative, based on feature existence in feature provider
        /// </summary>
        /// <typeparam name="T">Type of interface to register with</typeparam>
        /// <typeparam name="TEnabled">Type to register in case feature exists</typeparam>
        /// <typeparam name="TDisabled">Type to register in case features does not exist</typeparam>
        /// <param name="builder">The instance of container builder</param>
        /// <param name="feature">The specified feature name on which registration depends</param>
        public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> RegisterBasedOnFeatureName<T, TEnabled, TDisabled>(
            this ContainerBuilder builder,
            GameFeatureString feature) where TEnabled : T where TDisabled : T {

            builder.RegisterType<TEnabled>().ExternallyOwned();
            builder.RegisterType<TDisabled>().ExternallyOwned();
            return builder.Register(ctx => ctx.Resolve<IFeatureProvider>().IsFeatureIdEnabled(feature) ? (T)ctx.Resolve<TEnabled>() : (T)ctx.Resolve<TDisabled>());
        }

        /// <summary>
        /// Register one implementation of interface <see cref="T"/> or alternative, based on user condition
        /// </summary>
        /// <typeparam name="T">Type of interface to register with</typeparam>
        /// <typeparam name="TTrue">Type to register in case condition is satified</typeparam>
        /// <typeparam name="TFalse">Type to register in case condition is not satified</typeparam>
        /// <param name="builder">The instance of container builder</param>
        /// <param name="condition">The condition on `true` or `false` state user componens will be registrated</param>
        /// <param name="safe">Whether to fall back to <typeparamref name="TFalse"/> when resolving <typeparamref name="TTrue"/> fails</param>
        /// <returns><see cref="IRegistrationBuilder"/></returns>
        public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> RegisterBasedOnCondition<T, TTrue, TFalse>(
            this ContainerBuilder builder,
            Func<IComponentContext, bool> condition,
            bool safe = false) where TTrue : T where TFalse : T {

            builder.RegisterType<TTrue>().ExternallyOwned();
            builder.RegisterType<TFalse>().ExternallyOwned();
            return builder.Register(ctx => {
                if (condition(ctx)) {
                    try {
                        return (T)ctx.Resolve<TTrue>();
                    }
                    catch (Exception ex) {
                        Log.Error($"Failed to register component of type [{typeof(TTrue)}]", ex);
                        if (safe) {
                            Log.Warn($"Using component of type [{typeof(TFalse)}]", ex);
                            return (T)ctx.Resolve<TFalse>();
                        }
                        throw;
                    }
                }
                else {
                    return (T)ctx.Resolve<TFalse>();
                }
            });
        }

        /// <summary>
        /// Register one implementation of interface <see cref="T"/>. In case of exception registers alternative.
        /// </summary>
        /// <typeparam name="T">Type of interface to register with</typeparam>
        /// <typeparam name="TActual">Type to register with</typeparam>
        /// <typeparam name="TSafe">Type to register in case of exception, when resolving <see cref="TActual"/></typeparam>
        /// <param name="builder">The instance of builder</param>
        /// <returns><see cref="IRegistrationBuilder"/></returns>
        public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> RegisterSafe<T, TActual, TSafe>(this ContainerBuilder builder) where TActual : T where TSafe : T {
            builder.RegisterType<TActual>().ExternallyOwned();
            builder.RegisterType<TSafe>().ExternallyOwned();
            return builder.Register(ctx => {
                try {
                    return (T)ctx.Resolve<TActual>();
                }
                catch (Exception ex) {
                    Log.Error($"Failed to register component of type [{typeof(TActual)}], using safe version of type [{typeof(TSafe)}]", ex);
                    return (T)ctx.Resolve<TSafe>();
                }
            });
        }

        public static void OnComponentActivating<T>(this ContainerBuilder builder, Action<IActivatingEventArgs<T>> action) {
            builder.RegisterCallback(r => {
                var registration = r.RegistrationsFor(new TypedService(typeof(T))).FirstOrDefault();
                if (registration != null) {
                    registration.Activating += (s, e) => {
                        action(new ActivatingEventArgs<T>(e.Context, e.Component, e.Parameters, (T)e.Instance));
                    };
                }
            });
        }

        [Obsolete("Where at all possible, you should avoid updating a container and instead register everything up front before building the container.")]
        public static void OnLateRegisteredComponentActivating<T>(this ContainerBuilder builder, Action<IActivatingEventArgs<T>> action) {
            builder.RegisterCallback(r => {
                Type lookupType = typeof(T);
                EventHandler<ComponentRegisteredEventArgs> onRegistered = null;
                onRegistered = (o, args) => {
                    if (args.ComponentRegistration.Services.OfType<TypedService>().Any(t => t.ServiceType == lookupType)) {
                        r.Registered -= onRegistered;
                        args.ComponentRegistration.Activating += (s, e) => {
                            action(new ActivatingEventArgs<T>(e.Context, e.Component, e.Parameters, (T)e.Instance));
                        };
                    }
                };
                r.Registered += onRegistered;
            });
        }
    }
}
