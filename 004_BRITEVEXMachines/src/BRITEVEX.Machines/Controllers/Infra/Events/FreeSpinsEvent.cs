/*
 * The free-spin events share one abstract base that holds a count set once at construction.
 * OnFreeSpinEvent and AddFreeSpinEvent pass the caller's count through, while EndFreeSpinsEvent
 * always carries 0.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    public abstract class FreeSpinsEvent : IEvent
    {
        public int Count { get; private set; }

        protected FreeSpinsEvent(int count)
        {
            Count = count;
        }
    }

    public class OnFreeSpinEvent : FreeSpinsEvent
    {
        public OnFreeSpinEvent(int count) : base(count)
        {
        }
    }

    public class AddFreeSpinEvent : FreeSpinsEvent
    {
        public AddFreeSpinEvent(int count) : base(count)
        {
        }
    }

    public class EndFreeSpinsEvent : FreeSpinsEvent
    {
        public EndFreeSpinsEvent() : base(0)
        {
        }
    }
}
