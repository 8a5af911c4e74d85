/*
 * Entry point that builds a root presenter in a child scope of the given Autofac scope and wraps
 * it in a PresentationRoot. Every Build call reuses the scheduler and the optional container
 * configuration set beforehand.
 */
using System;
using System.Threading.Tasks;
using Autofac;

namespace BRITEVEX.Viper
{
    public class PresentationBuilder
    {
        private readonly ILifetimeScope _parentScope;
        private readonly TaskScheduler _scheduler;
        private Action<ContainerBuilder> _configuration;

        public PresentationBuilder(ILifetimeScope parentScope, TaskScheduler scheduler)
        {
            _parentScope = parentScope;
            _scheduler = scheduler;
        }

        public PresentationBuilder SetConfiguration(Action<ContainerBuilder> configuration)
        {
            // Replaces any earlier configuration instead of combining with it.
            _configuration = configuration;
            return this;
        }

        public PresentationRoot Build<TPresenter>() where TPresenter : PresenterBase =>
            new PresentationRoot(PresenterBase.Create<TPresenter>(_parentScope, _scheduler, _configuration));

        /// <summary>
        /// The parameter is matched to the presenter's constructor by the type TParam.
        /// </summary>
        public PresentationRoot BuildWithParam<TPresenter, TParam>(TParam parameter) where TPresenter : PresenterBase =>
            new PresentationRoot(PresenterBase.Create<TPresenter>(_parentScope, _scheduler, _configuration, TypedParameter.From(parameter)));
    }
}
