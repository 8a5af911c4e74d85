/*
 * Autofac helpers. Register adds registrations to an already built container by filling a fresh
 * builder and applying it to the existing registry. The other two helpers register both
 * implementations as externally owned and add a delegate for T that picks one of them at each
 * resolution, either by game feature flag or by a condition the caller supplies.
 */
using System;
using Autofac;
using Autofac.Builder;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.CompositionModules
{
    public static class AutofacExtensions
    {
        public static void Register(this IComponentContext context, Action<ContainerBuilder> regAction)
        {
            var builder = new ContainerBuilder();
            regAction.Invoke(builder);
            builder.Update(context.ComponentRegistry);
        }

        public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> RegisterBasedOnFeature<T, TEnabled, TDisabled>(this ContainerBuilder builder, GameFeature feature)
            where TEnabled : T
            where TDisabled : T
        {
            builder.RegisterType<TEnabled>().ExternallyOwned();
            builder.RegisterType<TDisabled>().ExternallyOwned();

            return builder.Register<T>(ctx =>
            {
                // GameSession is resolved on every resolve of T, so the choice follows the current
                // session unless the caller gives the returned registration a longer lifetime.
                var gameSession = ctx.Resolve<GameSession>();
                if (gameSession.IsFeatureEnabled(feature))                
                    return ctx.Resolve<TEnabled>();                
                return ctx.Resolve<TDisabled>();
            });
        }

        public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> RegisterBasedOnCondition<T, TTrue, TFalse>(this ContainerBuilder builder, Func<IComponentContext, bool> condition)
            where TTrue : T
            where TFalse : T
        {
            builder.RegisterType<TTrue>().ExternallyOwned();
            builder.RegisterType<TFalse>().ExternallyOwned();

            return builder.Register<T>(ctx => 
                condition(ctx) ? (T)ctx.Resolve<TTrue>() : ctx.Resolve<TFalse>());
        }
    }
}
