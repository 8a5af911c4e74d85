/*
 * Event carrying an icon's view node together with its integer position in the bottom bar.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Events
{
    using Core.Controllers.Infra.Events;
    using Evtero.Scene.V3;

    public class BottomIconAvailableEvent : IEvent
    {
        public readonly AbstractNode IconView;
        public readonly int Position;

        public BottomIconAvailableEvent(AbstractNode iconView, int position)
        {
            this.IconView = iconView;
            this.Position = position;
        }
    }
}
