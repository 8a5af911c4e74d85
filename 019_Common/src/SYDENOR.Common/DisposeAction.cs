/*
 * Disposable built from an action by passing that action to the Core.Utils.Disposable base
 * constructor.
 */
using System;

namespace SYDENOR.Common
{
    public class DisposeAction : Core.Utils.Disposable
    {
        public DisposeAction(Action action) : base(action)
        {
        }
    }
}
