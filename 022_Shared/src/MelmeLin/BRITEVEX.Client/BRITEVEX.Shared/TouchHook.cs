/*
 * Installs a rectangular touch filter on the navigator's root that cancels the hook when a touch
 * lands outside the ignored and extra objects, and registers the hook with the navigation stack.
 * Add and Remove must be called on the main thread. The filter itself is swapped on the thread
 * environment through MarshalAsync, while registration and unregistration happen immediately.
 * Cancel removes the hook and raises Canceled; the static Apply turns that event into a Task that
 * completes on cancellation.
 */
namespace BRITEVEX.Shared {
    using Logging;
    using Evtero;
    using Evtero.Events;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.Src.Utils;
    using SYDENOR.Common;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using XLog;

    public class TouchHook : ICancallable, IDisposable {
        static readonly Logger Log = LogManager.Default.GetLogger("TouchHook");

        readonly string _name;
        readonly Navigator _navigator;
        readonly NavigationStack _navigationStack;
        readonly IThreadEnvironment _threadEnvironment;

        SceneObject[] _ignoredObjects;

        RectangularTouchFilter _touchFilter;
        bool _registered;

        public TouchHook(string name, Navigator navigator, NavigationStack navigationStack, IThreadEnvironment threadEnvironment,
            params SceneObject[] ignoredObjects) {
            _name = name;
            _navigator = navigator;
            _navigationStack = navigationStack;
            _threadEnvironment = threadEnvironment;
            _ignoredObjects = ignoredObjects;
        }

        /// <summary>
        /// Starts with an empty handler so Cancel can invoke it without a null check.
        /// </summary>
        public event Action Canceled = () => { };

        public static Task Apply(string name, Navigator navigator, NavigationStack navigationStack, IThreadEnvironment threadEnvironment,
            ExclusivityState exclusive = ExclusivityState.ExclusiveOutsideOnly, params SceneObject[] extraObjects) {
            var hook = new TouchHook(name, navigator, navigationStack, threadEnvironment);
            hook.Add(exclusive, extraObjects);

            // The task completes when Canceled fires; the second delegate detaches the handler and
            // disposes the hook, which calls Remove.
            return TaskUtils.FromEvent(h => hook.Canceled += h, h => {
                hook.Canceled -= h;
                hook.Dispose();
            }, default(CancellationToken));
        }

        public virtual void Add(ExclusivityState exclusive = ExclusivityState.ExclusiveOutsideOnly, params SceneObject[] extraObjects) {
            Guard.EnsureThread(Guard.ThreadType.MainThread);

            // The old filter is removed before a new one is added, so repeated Add calls leave a
            // single filter. Because this is marshalled asynchronously, it may run after Add has
            // returned.
            ContextMarshaller.MarshalAsync(_threadEnvironment, () => {
                RemoveTouchFilter();
                AddTouchFilter(exclusive, extraObjects);
            });

            // _registered makes the hook register with the stack at most once, however many times
            // Add is called.
            if (_registered)
                return;

            _navigationStack.Register(this);
            _registered = true;

            Log.Trace(LogCategory.UiEngine | LogCategory.Add, string.Format("'{0}' touch hook added.", _name));
        }

        public void Remove() {
            Guard.EnsureThread(Guard.ThreadType.MainThread);

            ContextMarshaller.MarshalAsync(_threadEnvironment, RemoveTouchFilter);

            // Unregister is called whatever _registered holds, so Remove also runs on a hook that
            // was never added.
            _navigationStack.Unregister(this);
            _registered = false;

            Log.Trace(LogCategory.UiEngine | LogCategory.Delete, string.Format("'{0}' touch hook removed.", _name));
        }

        public virtual void Cancel() {
            // Remove runs before Canceled fires, so handlers see the hook already removed; when
            // Apply's handler disposes it, Remove runs a second time.
            Remove();
            Canceled();
        }

        public void Dispose() {
            Remove();
        }

        public void AddIgnoredObjects(params SceneObject[] ignoredObjects) {
            // Only filters built by later Add calls see the new objects; an installed filter keeps
            // its earlier list.
            _ignoredObjects = _ignoredObjects.Concat(ignoredObjects).ToArray();
        }

        void AddTouchFilter(ExclusivityState exclusive, params SceneObject[] extraObjects) {
            // The filter is built from the ignored objects followed by this call's extra objects;
            // a touch outside them raises TouchOutsideAllowedAreas, which cancels the hook.
            _touchFilter = new RectangularTouchFilter(RectangularTouchFilter.Mode.AllowInside, _name, exclusive,
                _ignoredObjects.Concat(extraObjects).ToArray());
            _touchFilter.TouchOutsideAllowedAreas += Cancel;
            // With ExclusiveEverywhere, a touch inside those objects also cancels the hook, and
            // the event is marked accepted.
            if (exclusive == ExclusivityState.ExclusiveEverywhere)
                _touchFilter.TouchInsideAllowedAreas += TouchInsideIgnoredObject;
            _navigator.Root.EventFilters.Add(_touchFilter);
        }

        void RemoveTouchFilter() {
            // Null only until AddTouchFilter first runs; the field is not cleared afterwards.
            if (_touchFilter != null) {
                _touchFilter.TouchOutsideAllowedAreas -= Cancel;
                _touchFilter.TouchInsideAllowedAreas -= TouchInsideIgnoredObject;
                _navigator.Root.EventFilters.Remove(_touchFilter);
            }
        }

        void TouchInsideIgnoredObject(Event e) {
            Cancel();
            e.Accept();
        }
    }
}
