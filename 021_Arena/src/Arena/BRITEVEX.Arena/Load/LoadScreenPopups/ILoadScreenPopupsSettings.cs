/*
 * Load-screen popup flags: an enabled flag, and a settable ready state with a change event.
 */
namespace BRITEVEX.Arena.Load.LoadScreenPopups
{
    using System;

    public interface ILoadScreenPopupsSettings
    {
        event Action ReadyToShowChanged;

        bool IsEnabled { get; }

        bool IsReadyToShow { get; set; }
    }
}
