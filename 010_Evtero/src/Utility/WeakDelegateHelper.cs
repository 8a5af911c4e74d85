/*
 * Wraps a delegate so that calling the wrapper reaches the original method through reflection
 * while holding its target only weakly. Each overload captures the MethodInfo and a WeakReference,
 * not the delegate, and the wrapper does nothing once the token is cancelled or the target is
 * collected. A lambda's target is its closure object, which the wrapper does not keep alive. A
 * static method's target is null, so its wrapper never invokes. Exceptions from the method arrive
 * wrapped in TargetInvocationException.
 */
using System;
using System.Reflection;
using System.Threading;

namespace Evtero;

public static class WeakDelegates
{
    public static Action Make(Action action, CancellationToken token)
    {
        var method = action.GetMethodInfo();
        var weak = new WeakReference(action.Target);

        return () =>
        {
            var target = weak.Target;
            if(!token.IsCancellationRequested && target != null)
                method.Invoke(target, null);
        };
    }

    public static Action<U> Make<U>(Action<U> action, CancellationToken token)
    {
        var method = action.GetMethodInfo();
        var weak = new WeakReference(action.Target);

        return u =>
        {
            var target = weak.Target;
            if(!token.IsCancellationRequested && target != null)
                method.Invoke(target, new object[] { u });
        };
    }

    public static Action<U1, U2> Make<U1, U2>(Action<U1, U2> action, CancellationToken token)
    {
        var method = action.GetMethodInfo();
        var weak = new WeakReference(action.Target);

        return (u1, u2) =>
        {
            var target = weak.Target;
            if(!token.IsCancellationRequested && target != null)
                method.Invoke(target, new object[] { u1, u2 });
        };
    }

    public static Action<U1, U2, U3> Make<U1, U2, U3>(Action<U1, U2, U3> action, CancellationToken token)
    {
        var method = action.GetMethodInfo();
        var weak = new WeakReference(action.Target);

        return (u1, u2, u3) =>
        {
            var target = weak.Target;
            if(!token.IsCancellationRequested && target != null)
                method.Invoke(target, new object[] { u1, u2, u3 });
        };
    }
}
