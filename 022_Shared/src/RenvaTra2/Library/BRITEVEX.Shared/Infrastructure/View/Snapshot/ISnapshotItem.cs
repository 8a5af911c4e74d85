/*
 * Disposable snapshot item that exposes its view node and can refresh.
 */
using System;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.Snapshot
{
    public interface ISnapshotItem : IDisposable
    {
        AbstractNode GetSnapshotView { get; }
        void RefreshSnapshot();
    }
}
