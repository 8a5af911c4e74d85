/*
 * Registers the presentation component with Autofac, each type under its interface with the
 * default per-dependency lifetime, so every resolve gets its own instance and the stateful
 * strategies never share items or positions.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Bootstrap
{
    using Autofac;
    using Animation;
    using Calculation;
    using Strategy;
    using Strategy.Circle;
    using Strategy.Linear;
    using Tools;

    public static class MultipleItemsPresentationScopeConfiguration
    {
        public static void Register(ContainerBuilder builder)
        {
            builder.RegisterType<MultipleItemsPresentation>().As<IMultipleItemsPresentation>();
            builder.RegisterType<MultipleItemsPresentationAnimation>().As<IMultipleItemsPresentationAnimation>();
            builder.RegisterType<MultipleItemsPresentationCalculator>().As<IMultipleItemsPresentationCalculator>();
            builder.RegisterType<MultipleItemsPresentationAnimationAwaiter>()
                .As<IMultipleItemsPresentationAnimationAwaiter>();
            builder.RegisterType<MultipleItemsPresentationStrategyFactory>()
                .As<IMultipleItemsPresentationStrategyFactory>();
            // Both strategies share one interface; Autofac resolves a single one to the last
            // registered, the linear one, and an enumerable to both.
            builder.RegisterType<CircleLinkedPairStrategy>().As<IMultipleItemsPresentationStrategy>();
            builder.RegisterType<LinearLeftRightStrategy>().As<IMultipleItemsPresentationStrategy>();
        }
    }
}
