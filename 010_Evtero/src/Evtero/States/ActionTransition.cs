using System;
using System.Collections.Generic;
using Evtero.Events;

namespace Evtero.States
{
    /// <summary>
    /// Сравнение переходов ActionTransition (используется в качестве ключа).
    /// </summary>
    public class ActionTransitionComparer : IEqualityComparer<ActionTransition>
    {
        #region IEqualityComparer members

        /// <summary>
        /// Проверка на равенство объектов.
        /// </summary>
        /// <param name="x">ActionTransition 1</param>
        /// <param name="y">ActionTransition 2</param>
        public bool Equals(ActionTransition x, ActionTransition y)
        {
            return x.Sender == y.Sender && string.Equals(x.ActionName, y.ActionName);
        }

        /// <summary>
        /// Хэш код.
        /// </summary>
        public int GetHashCode(ActionTransition obj)
        {
            return obj.Sender.GetHashCode() ^ obj.ActionName.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// Представляет переход состояний в ответ на действия.
    /// </summary>
    public class ActionTransition : AbstractTransition
    {
        /// <summary>
        /// Отправитель.
        /// </summary>
        protected object sender;

        /// <summary>
        /// Имя действия.
        /// </summary>
        protected string actionName;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ActionTransition(object sender, string actionName, AbstractState targetState)
        {
            if (sender == null || string.IsNullOrEmpty(actionName))
                return;

            this.sender = sender;
            this.actionName = actionName;
            TargetState = targetState;
            GenerateEvent = true;
        }

        /// <summary>
        /// Метод, создающий обработчик с соответствующей сигнатурой.
        /// </summary>
        /// <param name="machine">StateMachine.</param>
        /// <returns>Обработчик с соответствующей сигнатурой.</returns>
        public virtual MulticastDelegate CreateHandler(StateMachine machine)
        {
            var sender = this.sender;
            var name = actionName;

            return (Action)WeakEventHandler.Make<object, StateMachine>(sender, machine, (StateMachine sm) => sm.PostEvent(new ActionEvent(sender, name)),
                    (sObj, e) => StateMachine.UnsubscribeFromAction(sender, name, e));
        }

        /// <summary>
        /// Генерировать ли событие при срабатывании.
        /// </summary>
        public bool GenerateEvent { get; set; }

        /// <summary>
        /// Отправитель.
        /// </summary>
        public object Sender
        {
            get { return sender; }
        }

        /// <summary>
        /// Имя действия.
        /// </summary>
        public string ActionName
        {
            get { return actionName; }
        }

        /// <summary>
        /// Тест события. Переопределение от базового класса.
        /// </summary>
        protected override bool EventTest(Event e)
        {
            bool result = false;
            var actionEvent = e as ActionEvent;

            if (actionEvent != null && actionName.Equals(actionEvent.Name) && sender.Equals(actionEvent.Sender))
                result = true;

            return result;
        }
    }

    /// <summary>
    /// Класс перехода, реагирующего на порядок событий.
    /// </summary>
    /// <typeparam name="T">Тип параметра перехода.</typeparam>
    public class ActionTransition<T> : ActionTransition where T : IEquatable<T>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="sender">Объект, отправитель события.</param>
        /// <param name="actionName">Имя события.</param>
        /// <param name="targetState">Целевое состояние.</param>
        /// <param name="param">Параметр.</param>
        public ActionTransition(object sender, string actionName, AbstractState targetState, T param)
            : base(sender, actionName, targetState)
        {
            Param = param;
        }

        /// <summary>
        /// Параметр.
        /// </summary>
        public T Param { get; set; }

        /// <summary>
        /// Метод, создающий обработчик с соответствующей сигнатурой.
        /// </summary>
        /// <param name="machine">StateMachine.</param>
        /// <returns>Обработчик с соответствующей сигнатурой.</returns>
        public override MulticastDelegate CreateHandler(StateMachine machine)
        {
            var sender = this.sender;
            var name = actionName;

            return (Action<T>)WeakEventHandler.Make<object, StateMachine, T>(sender, machine, (StateMachine sm, T p) => sm.PostEvent(new ActionEvent<T>(sender, name, p)),
                    (sObj, e) => StateMachine.UnsubscribeFromAction(sender, name, e));
        }

        /// <summary>
        /// Тест события. Переопределение от базового класса.
        /// </summary>
        protected override bool EventTest(Event e)
        {
            bool result = false;
            var paramActionEvent = e as ActionEvent<T>;

            if (paramActionEvent != null)
            {
                if (base.EventTest(e))
                    result = Param.Equals(paramActionEvent.Param);
            }

            return result;
        }
    }
}
