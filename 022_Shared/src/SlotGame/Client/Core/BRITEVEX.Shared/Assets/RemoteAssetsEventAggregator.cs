/*
 * Exposes a remote-assets-package-initialized string event as a subject for publishers. It also
 * offers a replaying stream, so late subscribers receive the earlier values too.
 */
using System;
using System.Reactive.Subjects;
using Subject = System.Reactive.Subjects.Subject<string>;

namespace BRITEVEX.Shared.Assets
{
    public class RemoteAssetsEventAggregator : EventAggregatorBase
    {
        public readonly ISubject<string> RemoteAssetsPackageInitialized = new Subject();
        public readonly IObservable<string> RemoteAssetsPackageInitializedReplay;

        public RemoteAssetsEventAggregator()
        {
            RemoteAssetsPackageInitializedReplay =
                CreateConnectedReplay(RemoteAssetsPackageInitialized);
        }
    }
}
