/*
 * Builds and tracks one running feature at a time. Each feature is a PresentationRoot made by
 * PresentationBuilder from the parent lifetime scope, the thread environment's scheduler and the
 * subclass's Configuration. BuildFeature returns the current feature while it is still running,
 * unless told to dispose it first. Otherwise it builds a new feature and starts a watcher that
 * clears the field when that feature's task ends. Both classes here share this logic and differ
 * only in how the root presenter is built.
 */
using Autofac;
using Evtero.Threading;
using System;
using System.Threading.Tasks;
using Evtero;

namespace BRITEVEX.Viper.Extensions.Builder
{
	public abstract class ViperFeatureBuilder< TRootPresenter, TContext >: IViperFeatureBuilder< TRootPresenter, TContext > where TRootPresenter: PresenterBase
	{
		private readonly ILifetimeScope _parentLifetimeScope;
		private readonly TaskScheduler _scheduler;

		private PresentationRoot _feature;

		public ViperFeatureBuilder(ILifetimeScope parentLifetimeScope, IThreadEnvironment threadEnvironment )
		{
			_parentLifetimeScope = parentLifetimeScope;
			_scheduler = threadEnvironment.TaskScheduler;
		}

		public PresentationRoot BuildFeature( TContext context, bool disposeExisting )
		{
			// A feature whose task has already completed counts as absent and is replaced.
			if ( _feature != null && ( _feature.Observe().IsCompleted == false ) )
			{
				if ( disposeExisting )
				{
					DisposeFeature();
				}
				else
				{
					return _feature;
				}
			}

			var builder = new PresentationBuilder( _parentLifetimeScope, _scheduler );

			_feature = builder.SetConfiguration( Configuration ).BuildWithParam< TRootPresenter, TContext >( context );

			// Not awaited: the watcher runs on its own and clears _feature once this feature ends.
			WaitEndAndFinalizy();

			return _feature;
		}

		protected abstract void Configuration( ContainerBuilder builder );

		public void Dispose()
		{
			DisposeFeature();
		}

		private async Task< Unit > WaitEndAndFinalizy()
		{
			var feature = _feature;
			await feature.Observe();

			// This check stops an older feature's ending from clearing a newer feature built after
			// it.
			if ( _feature == feature )
				_feature = null;

			return Unit.Nothing;
		}

		private void DisposeFeature()
		{
			if ( _feature != null )
			{
				// Clearing the field after Dispose makes the next BuildFeature build afresh.
				_feature.Dispose();
				_feature = null;
			}
		}
	}

	public abstract class ViperFeatureBuilderWithoutContext< TRootPresenter >: IViperFeatureBuilderWithoutContext< TRootPresenter > where TRootPresenter: PresenterBase
	{
		private readonly ILifetimeScope _parentLifetimeScope;
		private readonly TaskScheduler _scheduler;

		private PresentationRoot _feature;

		public ViperFeatureBuilderWithoutContext(ILifetimeScope parentLifetimeScope, IThreadEnvironment threadEnvironment )
		{
			_parentLifetimeScope = parentLifetimeScope;
			_scheduler = threadEnvironment.TaskScheduler;
		}

		public PresentationRoot BuildFeature( bool disposeExisting )
		{
			// Same reuse rule as the context variant: only a still-running feature is returned.
			if ( _feature != null && ( _feature.Observe().IsCompleted == false ) )
			{
				if ( disposeExisting )
				{
					DisposeFeature();
				}
				else
				{
					return _feature;
				}
			}

			var builder = new PresentationBuilder( _parentLifetimeScope, _scheduler );

			_feature = builder.SetConfiguration( Configuration ).Build< TRootPresenter >();

			WaitEndAndFinalizy();

			return _feature;
		}

		protected abstract void Configuration( ContainerBuilder builder );

		public void Dispose()
		{
			DisposeFeature();
		}

		private async Task< Unit > WaitEndAndFinalizy()
		{
			var feature = _feature;
			await feature.Observe();

			if ( _feature == feature )
				_feature = null;

			return Unit.Nothing;
		}

		private void DisposeFeature()
		{
			if ( _feature != null )
			{
				_feature.Dispose();
				_feature = null;
			}
		}
	}
}
