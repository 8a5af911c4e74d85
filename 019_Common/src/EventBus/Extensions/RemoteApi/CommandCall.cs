/*
 * Probe object published to find out which binding serves a topic and event name. It starts empty,
 * and a binder's handler fills in the binding.
 */
using EventBus.Extensions.Commands;

namespace EventBus.Extensions.RemoteApi
{
    internal sealed class CommandCall
    {
        public CommandBinding Binding { get; private set; }

        public void Bind(CommandBinding binding)
        {
            // The first binding wins, so when several binders share a topic and event name, the
            // one delivered first is kept.
            if (Binding == null)
            {
                Binding = binding;
            }
        }
    }
}
