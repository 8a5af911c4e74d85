using Evtero.Events;

namespace Evtero.States
{
    /// <summary>
    /// Представляет разновидность перехода, срабатывающего по сигналу события определённого типа.
    /// </summary>
    /// <typeparam name="T">Тип события.</typeparam>
    public class EventTypeTransition<T> : AbstractTransition where T : Event
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EventTypeTransition(AbstractState targetState)
        {
            TargetState = targetState;
        }

        /// <summary>
        /// Проверяет, что тип события в точности совпадает с T.
        /// </summary>
        protected override bool EventTest(Event e)
        {
            return e.GetType() == typeof (T);
        }
    }
}
