using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Info
{
    internal abstract class SlotComponentsBase
    {
        private readonly ComponentFactory _controllerContext;
        private readonly List<ComponentType> _components;

        protected SlotComponentsBase(ComponentFactory controllerContext)
        {
            _controllerContext = controllerContext;
            _components = new List<ComponentType>();

            Register();
            Configure();
        }

        protected abstract void Register();
        protected abstract void Configure();

        public IEnumerable<ComponentType> GetTypes()
        {
            return _components;
        }

        public IEnumerable<SlotComponentBase> GetComponents()
        {
            return _components.Select(
                t =>
                {
                    var result = _controllerContext.Create(t.Type);

                    t.InitializeAction?.Invoke(result);

                    return result;
                });
        }

        protected void Append(Type t)
        {
            _components.Add(new ComponentType(t, t, null));
        }

        protected void Append<T>(Action<T> initializeAction = null)
            where T : SlotComponentBase
        {
            _components.Add(GetValue(initializeAction));
        }

        protected void AppendAs(Type t, Type tBase)
        {
            _components.Add(new ComponentType(t, tBase, null));
        }

        protected void AppendAs<T, TBase>(Action<T> initializeAction = null)
            where T : TBase
            where TBase : SlotComponentBase
        {
            _components.Add(GetValue<T, TBase>(initializeAction));
        }

        protected void Remove(Type t)
        {
            _components.RemoveAt(IndexOf(t));
        }

        protected void Remove<T>() => Remove(typeof(T));

        protected void Replace(Type tOld, Type tNew)
        {
            var i = IndexOf(tOld);

            if (i < 0)
                throw new IndexOutOfRangeException();

            var tBase = _components[i].BaseType;

            if (!tNew.GetTypeInfo().IsSubclassOf(tBase))
                throw new ArgumentException();

            _components[i] = new ComponentType(tNew, tBase, null);
        }

        protected void Replace<TOld, TNew>(Action<TNew> initializeAction = null)
            where TOld : SlotComponentBase
            where TNew : SlotComponentBase
        {
            var i = IndexOf(typeof(TOld));

            if (i < 0)
                throw new IndexOutOfRangeException();

            var tBase = _components[i].BaseType;

            if (!typeof(TNew).GetTypeInfo().IsSubclassOf(tBase))
                throw new ArgumentException();

            _components[i] = new ComponentType(typeof(TNew), tBase, GetAction(initializeAction));
        }

        protected void Configure<T>(Action<T> initializeAction)
            where T : SlotComponentBase
        {
            var i = IndexOf(typeof(T));

            if (i < 0)
                throw new IndexOutOfRangeException();

            _components[i] = new ComponentType(_components[i].Type, _components[i].BaseType, GetAction(initializeAction));
        }

        private int IndexOf(Type t)
        {
            for (var i = 0; i < _components.Count; i++)
            {
                var component = _components[i];

                if (component.BaseType == t || component.Type == t)
                {
                    return i;
                }
            }

            return -1;
        }

        private static ComponentType GetValue<T>(Action<T> initializeAction)
            where T : ControllerBase
        {
            return new ComponentType(typeof(T), typeof(T), GetAction(initializeAction));
        }

        private static ComponentType GetValue<TNew, TOld>(Action<TNew> initializeAction)
            where TNew : ControllerBase
        {
            return new ComponentType(typeof(TNew), typeof(TOld), GetAction(initializeAction));
        }

        private static Action<object> GetAction<T>(Action<T> initializeAction)
        {
            if (initializeAction == null)
            {
                return null;
            }

            return o => initializeAction((T)o);
        }
    }
}
