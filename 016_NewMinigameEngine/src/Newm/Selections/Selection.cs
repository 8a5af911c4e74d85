/*
 * Turns touches or button clicks on a set of objects into a queue of SelectionResult values, which
 * callers consume by awaiting SelectionResult. Each object can be picked once; it is then removed
 * from the unselected list and made untouchable. OnSelect fires only when a pick arrives while the
 * queue is empty; later picks wait in the queue until the earlier heads are consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace NewMinigameEngine.Selections
{
    public class Selection
    {
        private readonly Queue<SelectionResult> _selections;
        private readonly List<SceneObject> _unselected;
        /// <summary>
        /// True once the queue head has been handed to a caller, so the next SelectionResult call
        /// dequeues it first.
        /// </summary>
        private bool _headReturned;
        public event Action<SelectionResult> OnSelect = p => {};
        public async Task<SelectionResult> SelectionResult()
        {
            // Example: A and B are picked before any call. The first call returns A by Peek, the
            // second dequeues A and returns B, and the third dequeues B and waits for OnSelect.
            if (_selections.Any() && _headReturned)
            {
                _selections.Dequeue();
            }
            if (!_selections.Any())
            {
                var awaited = await TaskUtils.FromEvent<SelectionResult>(
                    t => OnSelect += t,
                    t => OnSelect -= t);
                _headReturned = true;
                return awaited;
            }
            _headReturned = true;
            return _selections.Peek();
        }

        public IEnumerable<SceneObject> Unselected
        {
            get { return _unselected; }
        }

        public Selection(IEnumerable<SceneObject> sceneObjects)
        {
            _selections = new Queue<SelectionResult>();
            _unselected = new List<SceneObject>(sceneObjects);
            for (var index = 0; index < _unselected.Count; index ++)
            {
                // A per-iteration copy, since every closure would otherwise share the loop
                // variable and see its final value.
                var index1 = index;
                var sceneObject = _unselected[index];
                sceneObject.TouchUp += delegate
                                       {
                                           OnTouchUp(sceneObject, index1);
                                       };
            }
        }

        public Selection(IEnumerable<ButtonNode> buttons)
        {
            _selections = new Queue<SelectionResult>();
            _unselected = new List<SceneObject>();
            var index = 0;
            foreach (var button in buttons)
            {
                var index1 = index++;
                var host = NodeSceneObject.For(button);
                _unselected.Add(host);
                button.Clicked += delegate
                                {
                                    // Clicks after the button's first pick are ignored, and the
                                    // button is disabled.
                                    if (!_unselected.Contains(host))
                                        return;
                                    button.Disabled = true;
                                    OnTouchUp(host, index1);
                                };
            }
        }

        /// <summary>
        /// Cast throws InvalidCastException while the chained constructor enumerates it if any item
        /// is not a ButtonNode.
        /// </summary>
        public Selection(IEnumerable<WidgetNode> items)
            : this(items.Cast<ButtonNode>())
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        private void OnTouchUp(SceneObject sceneObject, int index)
        {
            _unselected.Remove(sceneObject);
            sceneObject.IsTouchable = false;
            var result = new SelectionResult
            {
                SelectedIndex = index,
                SelectedObject = sceneObject
            };
            // OnSelect is raised before the result is enqueued, and only when nothing was queued.
            if (!_selections.Any())
            {
                _headReturned = false;
                OnSelect(result);
            }
            _selections.Enqueue(result);
        }

        public void Unsubscribe()
        {
            // Pending results are dropped and remaining objects are made untouchable; the event
            // handlers stay attached.
            _selections.Clear();
            foreach (var sceneObject in _unselected)
            {
                sceneObject.IsTouchable = false;
            }
        }

        public void Dismiss(SceneObject sceneObject)
        {
            // Walks the queue once by its starting count, re-enqueueing every entry whose object
            // is not the given one, so the order of the rest is kept.
            for (int i = 0, counter = _selections.Count; 
                 i < counter; 
                 i++)
            {
                var value = _selections.Dequeue();
                if (!ReferenceEquals(value.SelectedObject, sceneObject))
                {
                    _selections.Enqueue(value);
                }
            }
        }
        
    }
}
