/*
 * An event carrying a bottom panel position number that has no active icon.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Panels.Bottom.Events
{
    public class NoActiveIconsInPositionEvent : IEvent
    {
        public readonly int Position;

        public NoActiveIconsInPositionEvent(int position)
        {
            Position = position;
        }
    }
} 
