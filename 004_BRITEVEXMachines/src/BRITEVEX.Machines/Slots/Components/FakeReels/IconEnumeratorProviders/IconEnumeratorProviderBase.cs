/*
 * Base for icon enumerator providers. Initialize stores the reels config provider and the shared
 * data source in protected fields, and subclasses read those fields inside CreateIconEnumerator,
 * so Initialize must run first.
 */
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.IconEnumeratorProviders
{
    public abstract class IconEnumeratorProviderBase : IIconEnumeratorProvider
    {
        protected IReelsConfigProvider ReelsConfigProvider;
        protected ConfigDataSource ConfigDataSource;
        public abstract IIconEnumerator CreateIconEnumerator();

        public void Initialize(IReelsConfigProvider reelsConfigProvider, ConfigDataSource configDataSource)
        {
            ReelsConfigProvider = reelsConfigProvider;
            ConfigDataSource = configDataSource;
        }
    }
}
