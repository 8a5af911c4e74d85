/*
 * Keeps an ordered list of component entries and turns it into Autofac registrations and component
 * instances. Each entry holds a concrete type, a base type, optional config data, aliases and an
 * initialize action. Subclasses fill the list in Register and edit it in Configure, both called
 * from this constructor, by appending, replacing, removing or configuring entries found by type or
 * base type. RegisterSlotTypes must be applied to the builder of the container whose scope
 * GetComponents(scope) later resolves from. The overload without a scope creates instances through
 * the factory instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Info
{
    public abstract class SlotComponentsBase
    {
        private readonly ComponentFactory _controllerContext;
        private readonly List<ComponentType> _components;

        protected SlotComponentsBase(ComponentFactory controllerContext, SlotContext slotContext = null)
        {
            _controllerContext = controllerContext;
            SlotContext = slotContext;
            _components = new List<ComponentType>();

            // Both are virtual calls made during construction, so they run before any subclass
            // constructor body and cannot rely on fields it sets.
            Register();
            Configure();
        }

        protected abstract void Register();
        protected abstract void Configure();

        protected SlotContext SlotContext { get; }

        protected ILifetimeScope Scope { get; private set; }

        public IEnumerable<ComponentType> GetTypes()
        {
            return _components;
        }

        /// <summary>
        /// The query is lazy: each enumeration calls the factory again and reruns initialize
        /// actions. Only the scope overload passes ConfigData to InitData.
        /// </summary>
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

        public IEnumerable<SlotComponentBase> GetComponents(ILifetimeScope scope)
        {
            // Scope is recorded at call time, while resolution waits until the result is
            // enumerated. Types are per lifetime scope, so enumerating twice in one scope returns
            // the same instances but calls InitData and the initialize actions again.
            Scope = scope;
            return _components.Select(
                t =>
                {
                    var result = scope.Resolve(t.Type) as SlotComponentBase;

                    // A resolved object that is not a SlotComponentBase yields a null element
                    // instead of being skipped.
                    if (result == null)
                        return null;

                    if (t.ConfigData != null)
                        result.InitData(t.ConfigData);

                    t.InitializeAction?.Invoke(result);

                    return result;
                });
        }

        public void RegisterSlotTypes(ContainerBuilder builder)
        {
            RegisterSlotTypesInternal(builder);
        }

        protected virtual void RegisterSlotTypesInternal(ContainerBuilder containerBuilder)
        {
            foreach (var t in _components)
            {
                // Each type is exposed as itself, as its base type when that differs, and as every
                // alias not already listed, so a replaced component still resolves by its original
                // base type. ExternallyOwned leaves disposal to the caller, not the lifetime
                // scope.
                var services = new List<Type> { t.Type };

                if (t.BaseType != null && t.BaseType != t.Type)
                    services.Add(t.BaseType);

                services.AddRange(t.AliasTypes.Where(a => !services.Contains(a)));

                containerBuilder.RegisterType(t.Type).As(services.ToArray()).InstancePerLifetimeScope().ExternallyOwned();
            }
        }

        protected void Append(Type t, Dictionary<string, object> configData)
        {
            _components.Add(new ComponentType(t, t, null) { ConfigData = configData });
        }

        protected void AppendAs(Type t, Type tBase, Dictionary<string, object> configData, Type[] aliases = null)
        {
            _components.Add(new ComponentType(t, tBase ?? t, null) { ConfigData = configData, AliasTypes = aliases ?? Type.EmptyTypes });
        }

        protected void SetAliases(Type t, params Type[] aliases)
        {
            var i = IndexOf(t);

            if (i < 0)
                throw new IndexOutOfRangeException();

            // New aliases are merged with the existing ones without duplicates.
            _components[i].AliasTypes = _components[i].AliasTypes.Concat(aliases).Distinct().ToArray();
        }

        protected void Replace(Type tOld, Type tNew, bool checkBaseType)
        {
            // With checkBaseType the strict Replace is used. Otherwise the old base type is kept
            // only when the new type equals it, derives from it or is assignable to it, as with an
            // interface base; in any other case the new type becomes its own base. Config data is
            // carried over, while aliases and the initialize action are not passed to the new
            // entry.
            if (checkBaseType)
            {
                Replace(tOld, tNew);
                return;
            }

            var i = IndexOf(tOld);

            if (i < 0)
                throw new IndexOutOfRangeException();

            var tBase = _components[i].BaseType;

            if (tBase == null || !(tNew == tBase || tNew.GetTypeInfo().IsSubclassOf(tBase) || tBase.GetTypeInfo().IsAssignableFrom(tNew.GetTypeInfo())))
                tBase = tNew;

            _components[i] = new ComponentType(tNew, tBase, null) { ConfigData = _components[i].ConfigData };
        }

        protected void Replace<TOld, TNew>(bool checkBaseType)
            where TNew : SlotComponentBase
        {
            Replace(typeof(TOld), typeof(TNew), checkBaseType);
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
            where T : SlotComponentBase, TBase
        {
            _components.Add(GetValue<T, TBase>(initializeAction));
        }

        protected void Remove(Type t)
        {
            // An absent type gives -1, and List.RemoveAt(-1) throws ArgumentOutOfRangeException.
            _components.RemoveAt(IndexOf(t));
        }

        protected void Remove<T>() => Remove(typeof(T));

        protected void Replace(Type tOld, Type tNew)
        {
            var i = IndexOf(tOld);

            if (i < 0)
                throw new IndexOutOfRangeException();

            var tBase = _components[i].BaseType;

            // IsSubclassOf is false for the base type itself and for interfaces, so tNew must be a
            // class deriving from tBase. The new entry gets no config data.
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

            // The entry keeps its type and base type and gets the new action in place of the
            // previous one; config data is not passed along.
            _components[i] = new ComponentType(_components[i].Type, _components[i].BaseType, GetAction(initializeAction));
        }

        private int IndexOf(Type t)
        {
            for (var i = 0; i < _components.Count; i++)
            {
                var component = _components[i];

                // Returns the first entry whose base type or concrete type equals t, so when two
                // entries share a base only the earlier one is found.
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
            // For AppendAs<T, TBase> the second type argument becomes the entry's base type.
            return new ComponentType(typeof(TNew), typeof(TOld), GetAction(initializeAction));
        }

        private static Action<object> GetAction<T>(Action<T> initializeAction)
        {
            // A null action stays null, so the ?.Invoke calls in GetComponents skip it.
            if (initializeAction == null)
            {
                return null;
            }

            // Wraps the typed action so it can be stored as Action<object>; the cast expects the
            // component passed in to be a T.
            return o => initializeAction((T)o);
        }
    }
}
