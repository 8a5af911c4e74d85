/*
 * Initialize takes the reel config provider and a data source, and CreateIconEnumerator yields an
 * IIconEnumerator.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.IconEnumeratorProviders
{
    public interface IIconEnumeratorProvider
    {
        void Initialize(IReelsConfigProvider reelsConfigProvider, ConfigDataSource configDataSource);

        IIconEnumerator CreateIconEnumerator();
    }
}
