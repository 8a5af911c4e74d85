using System;
using Evtero.Actions;
using Evtero.Events;

namespace Evtero.States
{
    public abstract class AbstractTransition
    {
        #region Members

        /// <summary>
        /// Событие, вызывающееся при совершении перехода.
        /// </summary>
        public event Action<Event> Triggered;

        /// <summary>
        /// Событие, вызывающееся при окончании действия перехода.
        /// </summary>
        public event Action Finished;

        /// <summary>
        /// Событие, вызывающееся при прерывании действия перехода.
        /// </summary>
        public event Action Interrupted;

        private State _sourceState;

        private Lazy<ActionActivator> _activator;

        #endregion

        ///<summary>
        ///Проверяет, должен ли данный переход совершиться в ответ на указанное событие.
        ///</summary>
        ///<param name="e">Событие для проверки.</param>
        ///<returns>True в случае положительного результата проверки, иначе - false.</returns>
        protected abstract bool EventTest(Event e);

        /// <summary>
        /// Конструктор.
        /// </summary>
        protected AbstractTransition()
            : this(null)
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        protected AbstractTransition(State sourceState)
        {
            SourceState = sourceState;
            _activator = new Lazy<ActionActivator>(() => new ActionActivator(StateMachine.FramePulse), false);
        }

        /// <summary>
        /// Действия, выполняемые при совершении перехода.
        /// </summary>
        /// <param name="e">Событие-триггер перехода.</param>
        protected virtual void OnTrigger(Event e)
        {
            if (Triggered != null)
                Triggered(e);
        }

        /// <summary>
        /// Действия, выполняемые при окончании перехода (по прошествии всех анимаций).
        /// </summary>
        protected virtual void OnFinished()
        {
            if (Finished != null)
                Finished();
        }

        /// <summary>
        /// Действия, выполняемые при прерывании перехода.
        /// </summary>
        protected virtual void OnInterrupted()
        {
            if (Interrupted != null)
                Interrupted();
        }

        /// <summary>
        /// StateMachine, которой принадлежит данный переход.
        /// </summary>
        public StateMachine StateMachine
        {
            get { return _sourceState.StateMachine; }
        }

        /// <summary>
        /// Исходное состояние перехода.
        /// </summary>
        public State SourceState
        {
            get { return _sourceState; }
            set
            {
                if (value != _sourceState)
                {
                    if (_sourceState != null)
                        _sourceState.TransitionList.Remove(this);

                    if (value != null)
                        value.TransitionList.Add(this);

                    _sourceState = value;
                }
            }
        }

        /// <summary>
        /// Целевое состояние перехода.
        /// </summary>
        public AbstractState TargetState { get; set; }

        /// <summary>
        /// Анимация перехода.
        /// </summary>
        public AbstractIntervalAction Animation { get; set; }

        public AbstractIntervalAction Action
        {
            get { return Animation; }
            set { Animation = value; }
        }

        /// <summary>
        /// Идентификатор перехода.
        /// </summary>
        public FastString Id { get; set; }

        internal bool DoEventTest(Event e)
        {
            return EventTest(e);
        }

        internal void DoTrigger(Event e, bool animated, bool changingState)
        {
            if (animated && Animation != null)
            {
                _activator.Value.Action = Animation;
                _activator.Value.Start();
                _activator.Value.Action.Done += DoFinish;
                OnTrigger(e);
            }
            else
            {
                OnTrigger(e);
                DoFinish();
            }

        }

        internal void DoInterrupt()
        {
            if (_activator.IsValueCreated && _activator.Value.Action != null)
            {
                _activator.Value.Action.Done -= DoFinish;
                _activator.Value.End();
            }

            OnInterrupted();
        }

        private void DoFinish()
        {
            if (_activator.IsValueCreated && _activator.Value.Action != null)
                _activator.Value.Action.Done -= DoFinish;

            OnFinished();
        }
    }
}
