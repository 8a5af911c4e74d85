using System;

namespace SYDENOR.Common
{
    /// <summary>Runs the given action when disposed (ObservableCollection's reentrancy block: the block ends), once:
    /// Core.Utils.Disposable under the name ObservableCollection uses.</summary>
    public class DisposeAction : Core.Utils.Disposable
    {
        public DisposeAction(Action action) : base(action)
        {
        }
    }
}
