/*
 * Subscribes to a named event from a control node and a state source, returns an IDisposable, and
 * exposes OnEvent.
 */
using Evtero.Scene.V3;
using System;

namespace SYDENOR.Common.UI.EventFilter
{
    public interface IEventFilterSubscriber
    {
        event Action OnEvent;
        IDisposable Subscribe(string evtName, string stateSource, ControlNode source);
    }
}
