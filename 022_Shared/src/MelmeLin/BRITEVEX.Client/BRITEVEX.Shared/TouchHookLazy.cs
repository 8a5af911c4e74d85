/*
 * TouchHook variant that accumulates extra objects across Add calls. Each call appends its objects
 * to a list and rebuilds the filter with everything collected so far, and Cancel empties the list
 * so the next Add starts fresh.
 */
namespace BRITEVEX.Shared {
    using Evtero;
    using Evtero.Scene;
    using SYDENOR.Common;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class TouchHookLazy : TouchHook {
        readonly List<SceneObject> _touchHookIgnoreObjects = new List<SceneObject>();

        public TouchHookLazy(string name, Navigator navigator, NavigationStack navigationStack, IThreadEnvironment threadEnvironment,
            params SceneObject[] ignoredObjects) : base(name, navigator, navigationStack, threadEnvironment, ignoredObjects) { }

        public delegate TouchHookLazy Factory(string name);

        public void Add(params SceneObject[] extraObjects) {
            Add(ExclusivityState.ExclusiveOutsideOnly, extraObjects);
        }

        public override void Add(ExclusivityState exclusive = ExclusivityState.ExclusiveOutsideOnly, params SceneObject[] extraObjects) {
            _touchHookIgnoreObjects.AddRange(extraObjects);
            // For example, Add(a) then Add(b) installs a filter over a and b, not only b.
            base.Add(exclusive, _touchHookIgnoreObjects.ToArray());
        }

        public override void Cancel() {
            base.Cancel();
            _touchHookIgnoreObjects.Clear();
        }
    }
}
