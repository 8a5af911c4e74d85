/*
 * Disposable snapshot handler: Initialize takes a SnapshotBackNode, TakeSnapshot captures a
 * container view asynchronously with a token and can add the result to a texture, and the current
 * snapshot can be added to a texture later or removed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Controls;

namespace SYDENOR.Common.View.Snapshot
{
    public interface ISnapshotInteractor : IDisposable
    {
        void Initialize(SnapshotBackNode node);
        Task<SnapshotData> TakeSnapshot(ContainerNode view, CancellationToken token, bool addTexture);
        void AddCurrentSnapshotToTexture();
        void RemoveSnapshot();
        SnapshotData Current { get; }
    }
}
