/*
 * Resolves scene behaviours from the Autofac container; Resolve throws if the requested behaviour
 * type isn't registered.
 */
using Autofac;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared
{
	public class AutofacSceneBehaviorResolver: ISceneBehaviorResolver
	{
		private readonly IComponentContext _componentContext;

		public AutofacSceneBehaviorResolver(IComponentContext componentContext)
		{
			_componentContext = componentContext;
		}

		public TSceneBehavior Resolve<TSceneBehavior>() where TSceneBehavior : ISceneBehavior
		{
			return _componentContext.Resolve<TSceneBehavior>();
		}
	}
}
