/*
 * Event carrying only the integer position of a bottom-bar icon, with no view node.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Events
{
    using Core.Controllers.Infra.Events;

    public class BottomIconNotAvailableEvent : IEvent
    {
        public readonly int Position;

        public BottomIconNotAvailableEvent(int position)
        {
            this.Position = position;
        }
    }
}
