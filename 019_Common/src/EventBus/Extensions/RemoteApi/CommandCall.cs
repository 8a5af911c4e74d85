using EventBus.Extensions.Commands;

namespace EventBus.Extensions.RemoteApi
{
    /// <summary>What a proxy publishes on a command's event: the bound binder answers with its binding.</summary>
    internal sealed class CommandCall
    {
        public CommandBinding Binding { get; private set; }

        public void Bind(CommandBinding binding)
        {
            if (Binding == null)
            {
                Binding = binding;
            }
        }
    }
}
