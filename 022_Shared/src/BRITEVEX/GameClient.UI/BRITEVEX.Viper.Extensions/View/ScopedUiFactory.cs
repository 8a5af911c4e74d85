/*
 * A UIFactory that, on construction, binds its implementor to the current lifetime scope and
 * passes its other dependencies to the base class.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using Evtero;
using SYDENOR.Common.View;
using BRITEVEX.Viper.Extensions.Lifetime;

namespace BRITEVEX.Viper.Extensions.View
{
    public class ScopedUiFactory : UIFactory
    {
        public ScopedUiFactory(IUiControlSceneMetadataResolver uiControlScenePathResolver,
            IUIFactoryImplementor uiFactoryImplementor, IEnumerable<IUiControlProcessor> uiControlProcessors,
            ICurrentLifetimeScopeProvider scopeProvider, Game game) : base(uiFactoryImplementor, uiControlScenePathResolver,
            uiControlProcessors, game)
        {
            // The scope is read once, here, so a scope that becomes current later does not reach
            // this implementor.
            uiFactoryImplementor.WithScope(scopeProvider.CurrentScope);
        }
    }
}
