using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Events;

namespace Evtero.States
{
    /// <summary>
    /// Базовый класс состояния.
    /// </summary>
    public abstract class AbstractState
    {
        #region Members

        /// <summary>
        /// Событие, вызывающееся при переходе в данное состояние.
        /// </summary>
        public event Action Entering;

        /// <summary>
        /// Событие, вызывающееся при переходе в данное состояние.
        /// </summary>
        public event Action Entered;

        /// <summary>
        /// Событие, вызывающееся при выходе из данного состояния.
        /// </summary>
        public event Action Exited;

        private State parentState;
        private readonly List<AbstractState> _children;

        private readonly Lazy<ActionActivator> _activator;

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        protected AbstractState()
        {
            _children = new List<AbstractState>();
            _activator = new Lazy<ActionActivator>(() => new ActionActivator(StateMachine.FramePulse), false);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="parent">Родительское состояние.</param>
        protected AbstractState(State parent)
            : this()
        {
            ParentState = parent;
        }

        /// <summary>
        /// Метод, вызывающийся при переходе в данное состояние.
        /// </summary>
        /// <param name="e">Событие перехода.</param>
        protected virtual void OnEntering(Event e)
        {
            Status = StateStatus.Entering;

            if (Entering != null)
                Entering();
        }

        /// <summary>
        /// Метод, вызывающийся при переходе в данное состояние.
        /// </summary>
        /// <param name="e">Событие перехода.</param>
        protected virtual void OnEntered(Event e)
        {
            Status = StateStatus.Entered;

            if (Entered != null)
                Entered();
        }

        /// <summary>
        /// Метод, вызывающийся при выходе из данного состояния.
        /// </summary>
        /// <param name="e">Событие выхода.</param>
        protected virtual void OnExit(Event e)
        {
            Status = StateStatus.Exited;

            if (Exited != null)
                Exited();
        }

        /// <summary>
        /// StateMachine, которой принадлежит данное состояние.
        /// </summary>
        public StateMachine StateMachine
        {
            get
            {
                StateMachine resultSM = null;
                var parent = parentState;

                if (parent == null && this is StateMachine)
                {
                    resultSM = this as StateMachine;
                    return resultSM;
                }

                while (parent != null)
                {
                    if (parent is StateMachine)
                    {
                        resultSM = parent as StateMachine;
                        break;
                    }

                    parent = parent.parentState;
                }

                return resultSM;
            }
        }

        /// <summary>
        /// Родительское состояние.
        /// </summary>
        public State ParentState
        {
            get { return parentState; }
            set
            {
                if (value != parentState)
                {
                    if (parentState != null)
                    {
                        parentState._children.Remove(this);
                        parentState.ActiveStates.Remove(this);

                        if (parentState.InitialState == this)
                            parentState.InitialState = null;
                    }

                    if (value != null)
                        value._children.Add(this);

                    parentState = value;
                }
            }
        }

        /// <summary>
        /// Дочерние состояния.
        /// </summary>
        public List<AbstractState> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Действие, выполняемое при переходе в данное состояние.
        /// </summary>
        public AbstractIntervalAction EnteringAction { get; set; }

        /// <summary>
        /// Действие, выполняемое после успешного перехода в данное состояние.
        /// </summary>
        public AbstractIntervalAction EnterAction { get; set; }

        /// <summary>
        /// Идентификатор состояния.
        /// </summary>
        public FastString Id { get; set; }

        /// <summary>
        /// Статус состояния.
        /// </summary>
        public StateStatus Status { get; set; }

        /// <summary>
        /// Поиск состояния по идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор состояния.</param>
        /// <returns>Состояние с указанным идентификатором или null, если такое состояние не определено.</returns>
        public AbstractState FindStateById(FastString id)
        {
            if (Id == id)
                return this;

            AbstractState result = null;
            int count = _children.Count;

            for (int i = 0; i < count; i++)
            {
                result = _children[i].FindStateById(id);

                if (result != null)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Поиск состояния по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип состояния.</typeparam>
        /// <param name="id">Идентификатор состояния.</param>
        /// <returns>Состояние с указанным идентификатором или null, если такое состояние не определено.</returns>
        public T FindStateById<T>(FastString id) where T : class
        {
            return FindStateById(id) as T;
        }

        /// <summary>
        /// Поиск всех состояний указанного типа с указанным идентификатором.
        /// </summary>
        /// <typeparam name="T">Тип состояния.</typeparam>
        /// <param name="id">Идентификатор состояния.</param>
        /// <returns>Коллекция найденных состояний.</returns>
        public List<T> FindAllStatesById<T>(FastString id) where T : class
        {
            var result = new List<T>();
            FindAllStatesById(id, result);
            return result;
        }

        /// <summary>
        /// Поиск всех состояний указанного типа с указанным идентификатором.
        /// </summary>
        /// <typeparam name="T">Тип состояния.</typeparam>
        /// <param name="id">Идентификатор состояния.</param>
        /// <param name="collection">Коллекция, в которую будут добавлены найденные состояния.</param>
        public void FindAllStatesById<T>(FastString id, ICollection<T> collection) where T : class
        {
            if (Id == id && this is T)
                collection.Add(this as T);

            int count = _children.Count;

            for (int i = 0; i < count; i++)
            {
                AbstractState child = _children[i];
                child.FindAllStatesById(id, collection);
            }
        }

        internal void DoEntering(Event e)
        {
            if (EnteringAction != null)
            {
                _activator.Value.Action = EnteringAction;
                _activator.Value.Start();
            }

            OnEntering(e);
        }

        internal void DoEnter(Event e)
        {
            if (EnterAction != null)
            {
                _activator.Value.Action = EnterAction;
                _activator.Value.Start();
            }

            OnEntered(e);
        }

        internal void DoExit(Event e)
        {
            if (_activator.IsValueCreated && _activator.Value.Action != null && !_activator.Value.Action.IsDone)
                _activator.Value.End();

            OnExit(e);
        }

        #region Object members

        /// <summary>
        /// Переопределение метода ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} (Id: '{1}', Child states: [{2}])", GetType().Name, Id,
                Children != null ? string.Join(",", Children.Select(s => s.Id)) : "[]");
        }

        #endregion
    }
}
