/*
 * Raises the disable signals for the bottom panel and the cheat area, either of which may be
 * absent. The subject-based constructor wraps each subject in a new EventSource whose handler
 * pushes Unit.Nothing into it, so Execute behaves the same for both constructors.
 */
using System.Reactive.Subjects;
using Core.Events;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel
{
    public class DisableBottomPanelCommand : ICommand
    {
        private readonly EventSource _disableBottomPanel;
        private readonly EventSource _disableCheatArea;

        public DisableBottomPanelCommand(EventSource disableBottomPanel = null,
            EventSource disableCheatArea = null)
        {
            _disableBottomPanel = disableBottomPanel;
            _disableCheatArea = disableCheatArea;
        }

        public DisableBottomPanelCommand(ISubject<Unit> disableBottomPanel, ISubject<Unit> disableCheatArea = null)
            : this(ToEventSource(disableBottomPanel), ToEventSource(disableCheatArea))
        {
        }

        /// <summary>
        /// Null maps to null, so a missing subject is later skipped in Execute instead of being
        /// wrapped.
        /// </summary>
        private static EventSource ToEventSource(ISubject<Unit> subject)
        {
            if (subject == null)
            {
                return null;
            }

            var source = new EventSource();
            source.Subscribe(() => subject.OnNext(Unit.Nothing));
            return source;
        }

        public void Execute()
        {
            // Null sources are skipped; the bottom panel is signalled before the cheat area.
            _disableBottomPanel?.Raise();
            _disableCheatArea?.Raise();
        }
    }
}
