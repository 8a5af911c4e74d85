/*
 * Installs a rectangular touch filter on a subject node, which is the navigator's root when none
 * is given. The hook cancels itself when a touch lands outside the allowed areas or, in
 * semi-exclusive mode, inside them. Allowed areas are the ignored objects plus the extra objects
 * passed to Add. Add replaces any previous filter and registers the hook once with the navigation
 * stack, and Remove detaches the filter and unregisters it. Cancel removes the hook, raises
 * Canceled and clears the cumulative objects; the static Apply returns a task tied to Canceled
 * whose teardown disposes the hook.
 */
namespace BRITEVEX.CommonViews.Items
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using XLog;
    using Core.Utils;
    using Evtero.Scene.V3;
    using Evtero.Src.Utils;
    using Evtero.Threading;
    using SYDENOR.Common;
    using SYDENOR.Common.DebugArea;
    using SYDENOR.Common.Logging;
    using SYDENOR.Common.Navigation;
    using BRITEVEX.Contracts.Common;

    public class TouchHook : IIgnoredCancellable, ICancellable, IDisposable, ITouchHook
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TouchHook");

        /// <summary>
        /// Carries only the per-hook arguments. Apply passes a name and subject, so its hooks have
        /// no ignored objects; TouchHookBuilder also forwards ignored objects.
        /// </summary>
        public delegate TouchHook Factory(
            string name,
            ContainerNode subject = null,
            params AbstractNode[] ignoredObjects);

        /// <summary>
        /// Starts with an empty handler, so Cancel can raise it without a null check.
        /// </summary>
        public event Action Canceled = () => { };

        private readonly string _name;
        private readonly ContainerNode _subject;
        private readonly INavigationStack _navigationStack;
        private readonly IThreadEnvironment _threadEnvironment;
        private readonly RectangularTouchFilter.Factory _rectangularTouchFilterFactory;
        private AbstractNode[] _ignoredObjects;
        private RectangularTouchFilter _touchFilter;

        /// <summary>
        /// Tracks registration with the navigation stack, so repeated Add calls register only once.
        /// Remove resets it.
        /// </summary>
        private bool _registered;

        /// <summary>
        /// Created lazily on the first AddCumulative call and grows with every later one until
        /// Cancel clears it.
        /// </summary>
        private List<AbstractNode> _cumulativeExtraObjects;
        private readonly DebugAreaDrawer _debugAreaDrawer;

        public TouchHook(
            string name,
            ContainerNode subject,
            Navigator navigator,
            INavigationStack navigationStack,
            IThreadEnvironment threadEnvironment,
            RectangularTouchFilter.Factory rectangularTouchFilterFactory,
            params AbstractNode[] ignoredObjects)
        {
            _name = name;
            _subject = subject ?? navigator.Root;
            _navigationStack = navigationStack;
            _threadEnvironment = threadEnvironment;
            _rectangularTouchFilterFactory = rectangularTouchFilterFactory;
            _ignoredObjects = ignoredObjects;

            // The drawer is built only when at least one ignored object exists, because its Game
            // comes from the first of them. Otherwise it stays null.
            if (_ignoredObjects.Length > 0)
            {
                var subj = _ignoredObjects[0].Game;
                _debugAreaDrawer = new DebugAreaDrawer(subj);
            }
        }

        public static Task Apply(
            string name,
            Factory factory,
            ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] extraObjects)
        {
            return Apply(name, null, factory, exclusive, extraObjects);
        }

        public static Task Apply(
            string name,
            ContainerNode subject,
            Factory factory,
            ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] extraObjects)
        {
            // No ignored objects are passed, so only extraObjects define the allowed areas for
            // hooks made here.
            var touchHook = factory(name, subject);

            touchHook.Add(exclusive, extraObjects);

            // The teardown callback both detaches the handler and disposes the hook, which calls
            // Remove again after Cancel has already removed it.
            return Core.Utils.TaskUtils.FromEvent(h => touchHook.Canceled += h, h =>
            {
                touchHook.Canceled -= h;
                touchHook.Dispose();
            });
        }

        public void Add(params AbstractNode[] extraObjects)
        {
            Add(ExclusivityState.Exclusive, extraObjects);
        }

        public void AddCumulative(params AbstractNode[] extraObjects)
        {
            AddCumulative(ExclusivityState.Exclusive, extraObjects);
        }

        public void AddCumulative(
            ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] extraObjects)
        {
            if (_cumulativeExtraObjects == null)
            {
                _cumulativeExtraObjects = new List<AbstractNode>();
            }

            // For example, AddCumulative(a) followed by AddCumulative(b) builds the filter from
            // the ignored objects plus a and b, whereas a plain Add(b) would leave a out.
            _cumulativeExtraObjects.AddRange(extraObjects);

            Add(exclusive, _cumulativeExtraObjects.ToArray());
        }

        public void Add(
            ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] extraObjects)
        {
            Guard.EnsureThread(Guard.ThreadType.GameThread);

            var isGameThread = Guard.GetThreadType() == Guard.ThreadType.GameThread;
            Log.Info($"RemoveAndAddTouchFilter. name:{_name}. Is GameThread:{isGameThread}");

            if (isGameThread)
            {
                RemoveAndAddTouchFilter(exclusive, extraObjects);
            }
            else
            {
                _threadEnvironment.MarshalAsync(() =>
                {
                    RemoveAndAddTouchFilter(exclusive, extraObjects);
                });
            }

            // Later calls only replace the filter; registration with the navigation stack happens
            // once per Add/Remove cycle.
            if (_registered)
            {
                return;
            }

            _navigationStack.Register(this);
            _registered = true;

            Log.Trace(LogCategory.UiEngine | LogCategory.Add, $"'{_name}' touch hook added.");
        }

        private void RemoveAndAddTouchFilter(ExclusivityState exclusive, AbstractNode[] extraObjects)
        {
            // Removing first keeps at most one filter per hook on the subject. Each Add builds a
            // fresh filter from the full object list.
            RemoveTouchFilter();
            AddTouchFilter(exclusive, extraObjects);
        }

        public void Remove()
        {
            Guard.EnsureThread(Guard.ThreadType.GameThread);

            RemoveTouchFilter();
            _navigationStack.Unregister(this);
            _registered = false;

            Log.Trace(LogCategory.UiEngine | LogCategory.Delete, $"'{_name}' touch hook removed.");
        }

        public void Cancel()
        {
            // Remove runs before Canceled is raised, so handlers see the filter already detached
            // and the hook unregistered.
            Remove();

            Canceled();

            if (_cumulativeExtraObjects != null)
            {
                // Only Cancel clears the cumulative list; Remove and Dispose keep it for a later
                // AddCumulative.
                _cumulativeExtraObjects.Clear();
            }
        }

        public void Dispose()
        {
            Remove();
        }

        public void AddIgnoredObjects(params AbstractNode[] ignoredObjects)
        {
            // Affects only filters built afterwards. The current filter keeps its old list until
            // the next Add.
            _ignoredObjects = _ignoredObjects.Concat(ignoredObjects).ToArray();
        }

        private void AddTouchFilter(ExclusivityState exclusive, params AbstractNode[] extraObjects)
        {
            // A disposed subject gets no filter, but Add still registers the hook with the
            // navigation stack afterwards.
            if (_subject.IsDisposed)
            {
                Log.Warn("Skip adding touch hook to disposed scene.");
                return;
            }

            _touchFilter = _rectangularTouchFilterFactory(RectangularTouchFilter.Mode.TouchArea, _name,
                exclusive, _ignoredObjects.Concat(extraObjects).ToArray());

            _touchFilter.TouchOutsideAllowedAreas += OnTouchOutsideAllowedAreas;

            if (exclusive == ExclusivityState.SemiExclusive)
            {
                // SemiExclusive also cancels on touches inside the allowed areas; other modes
                // cancel only on touches outside them.
                _touchFilter.TouchInsideAllowedAreas += OnTouchInsideIgnoredObject;
            }

            _subject.EventFilters.Add(_touchFilter);
        }

        private void RemoveTouchFilter()
        {
            if (_touchFilter != null)
            {
                _touchFilter.TouchOutsideAllowedAreas -= OnTouchOutsideAllowedAreas;
                // Unsubscribing both handlers is harmless even when the inside handler was never
                // attached, because removing an absent delegate is a no-op.
                _touchFilter.TouchInsideAllowedAreas -= OnTouchInsideIgnoredObject;

                _subject.EventFilters.Remove(_touchFilter);
            }
        }

        private void OnTouchOutsideAllowedAreas()
        {
            Cancel();
        }

        private void OnTouchInsideIgnoredObject(Evtero.Events.Event e)
        {
            Cancel();
            
            e.Accept();
        }
    }
}
