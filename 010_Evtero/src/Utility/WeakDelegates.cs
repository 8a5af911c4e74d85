/*
 * Base for weak event handlers: keeps the event source strongly and the subscriber object only
 * through a WeakReference.
 */
using System;

namespace Evtero;

public abstract class WeakEventHandlerBase<S>
{
    private readonly WeakReference obj;

    private readonly S source;

    public WeakEventHandlerBase(S source, object obj)
    {
        this.source = source;
        this.obj = new WeakReference(obj);
    }

    public WeakReference WeakReference
    {
        get { return obj; }
    }

    public S Source
    {
        get { return source; }
    }
}
