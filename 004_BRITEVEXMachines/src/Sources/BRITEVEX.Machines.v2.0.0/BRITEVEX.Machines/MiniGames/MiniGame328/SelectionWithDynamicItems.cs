/*
 * Turns taps on a set of buttons into a queue of selection results that a caller drains one per
 * SelectionResult call, so taps made before the caller asks are not lost. Each tap disables its
 * button, drops it from the unselected list and records its click order and its position summed up
 * to a given root object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;

namespace BRITEVEX.Machines.MiniGames.MiniGame328
{
    public class SelectionDynamicItemResult : SelectionResult
    {
        public Vector2D ItemPosition;
    }

    public class SelectionWithDynamicItems
    {
        private int _count;
        private readonly string _positionHolder;
        private readonly Queue<SelectionResult> _selections;
        private readonly List<AbstractButton> _unselected;
        private readonly SceneObject _root;
        /// <summary>
        /// True once the current queue head has been handed out, so the next SelectionResult call
        /// dequeues it before looking further.
        /// </summary>
        private bool _headReturned;

        public event Action<SelectionResult> OnSelect = selection => { };

        public SelectionWithDynamicItems(IEnumerable<AbstractButton> sceneObjects, SceneObject root, string positionHolder = "")
        {
            _positionHolder = positionHolder;
            _root = root;
            _selections = new Queue<SelectionResult>();
            _unselected = new List<AbstractButton>(sceneObjects);
            for (var i = 0; i < _unselected.Count; i++)
            {
                var obj = _unselected[i];
                obj.Clicked += () => OnTouchUp(obj);
            }
        }

        public IEnumerable<SceneObject> Unselected
        {
            get { return _unselected; }
        }

        public async Task<SelectionResult> SelectionResult()
        {
            // Example: taps A then B before any call leave [A, B]; the first call returns A, the
            // second dequeues A and returns B, and the third dequeues B and waits for a new tap.
            if (_selections.Any() && _headReturned)
                _selections.Dequeue();

            if (!_selections.Any())
            {
                var task = TaskUtils.FromEvent<SelectionResult>(x => OnSelect += x, x => OnSelect -= x);
                var result = await task;
                _headReturned = true;
                return result;
            }

            _headReturned = true;
            return _selections.Peek();
        }

        private void OnTouchUp(AbstractButton sceneObject)
        {
            _unselected.Remove(sceneObject);
            sceneObject.IsTouchable = false;

            var selectionResult = CreateSelectionResult(sceneObject);

            // OnSelect is raised only when nothing is queued, which is when a caller may be
            // waiting; the result is enqueued either way, so a waiter's result is also the head
            // dequeued on its next call.
            if (!_selections.Any())
            {
                _headReturned = false;
                OnSelect(selectionResult);
            }

            _selections.Enqueue(selectionResult);
        }

        public void Unsubscribe()
        {
            _selections.Clear();

            foreach (var unselected in _unselected)
                unselected.IsTouchable = false;
        }

        private SelectionResult CreateSelectionResult(AbstractButton sceneObject)
        {
            var result = new SelectionDynamicItemResult
                         {
                             SelectedIndex = _count++,
                             SelectedObject = sceneObject,
                             ItemPosition = sceneObject.Model.WorldPosition
                         };

            // Example: a button at (10, 0) inside a group at (5, 5) that sits in root yields (15,
            // 5), replacing the world position set above; the walk stops only on reaching root, so
            // root must be an ancestor.
            var position = string.IsNullOrEmpty(_positionHolder) ? sceneObject : sceneObject.ById(_positionHolder);
            var m = position.Model.Position;
            var parent = position.SceneParent;

            while (!parent.Equals(_root))
            {
                m += parent.Model.Position;
                parent = parent.SceneParent;
            }

            result.ItemPosition = m;
            return result;
        }

        /// <summary>
        /// Only puts the button back in the list; its touchability is not changed here.
        /// </summary>
        public void RestoreItem(AbstractButton item)
        {
            _unselected.Add(item);
        }

        public void SetSelectedCount(int count)
        {
            _count = count;
        }
    }
}
