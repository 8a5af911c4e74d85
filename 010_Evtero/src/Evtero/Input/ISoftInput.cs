using Evtero.Events;

namespace Evtero.Input
{
    /// <summary>The device's on-screen keyboard: shown for a listener (which then gets the typed keys), hidden, and whether it is open.</summary>
    public interface ISoftInput
    {
        bool IsOpened { get; }

        SoftInputType InputType { get; }

        void Show(IEventListener listener, SoftInputType type);

        void Hide();
    }
}
