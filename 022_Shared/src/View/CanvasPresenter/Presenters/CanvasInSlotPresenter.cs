/*
 * Decides which single feature view a canvas shows. Each request gets a token stored under its
 * feature id. When a token receives a view, it asks the presenter to show the highest-priority
 * feature that has a view. When a token is disposed, the presenter drops it, clears the canvas if
 * that feature was showing and picks the next one. Only one feature's view is a child of the
 * canvas at a time, and nothing is shown until Initialize supplies a canvas.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.View.CanvasPresenter.Token;
using Evtero.Components;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasPresenter.Presenters
{
    internal class CanvasInSlotPresenter
    {
        private readonly Dictionary<string, int> _featurePriorityMap;

        private readonly Dictionary<string, RequestToShowViewToken> _featureViewTokenMap;

        private ContainerNode _canvas;

        private string _currentShowingFeatureId;

        internal CanvasInSlotPresenter(Dictionary<string, int> featurePriorityMap)
        {
            _featurePriorityMap = featurePriorityMap;
            _featureViewTokenMap = new Dictionary<string, RequestToShowViewToken>();
        }

        public void Initialize(ContainerNode canvas)
        {
            _canvas = canvas;
        }

        public IRequestToShowViewToken RequestToShowView(string featureId)
        {
            var returnToken = new RequestToShowViewToken(featureId, TryShowFeatureWithMaxPriority, RemoveFeatureViewAndViewToken);

            // A repeat request for the same feature disposes the old token first. Its dispose
            // callback removes the map entry and may clear the canvas, and then the new token is
            // stored under the same id.
            if (_featureViewTokenMap.ContainsKey(featureId))
            {
                _featureViewTokenMap[featureId].Dispose();
                _featureViewTokenMap[featureId] = returnToken;
            }
            else
            {
                _featureViewTokenMap.Add(featureId, returnToken);
            }

            return returnToken;
        }

        private void RemoveFeatureViewAndViewToken(string featureId)
        {
            _featureViewTokenMap.Remove(featureId);

            // Without a canvas, only the token entry is dropped.
            if (!IsCanvasExist)
            {
                return;
            }

            if (_currentShowingFeatureId == featureId)
            {
                _canvas.RemoveAllChildren(ComponentRemoveMode.KeepDrawOrder);
                _currentShowingFeatureId = null;
            }

            TryShowFeatureWithMaxPriority();
        }

        public void Deinitialize()
        {
            // Children are removed before the canvas reference is dropped. The tokens are then
            // disposed from a copy of the values, because each dispose callback removes its own
            // map entry. With the canvas already null, those callbacks leave the canvas alone.
            _canvas?.RemoveAllChildren();
            _canvas = null;

            _currentShowingFeatureId = null;
            foreach (var tokenInList in _featureViewTokenMap.Values.ToArray())
            {
                tokenInList.Dispose();
            }
        }

        private void TryShowFeatureWithMaxPriority()
        {
            if (_featureViewTokenMap.Count == 0 || !IsCanvasExist)
            {
                return;
            }

            var maxPriorityFeatureId = GetFeatureIdWithMaxPriority();

            // Returns when the winner is already showing or has no view yet. For example, if the
            // quick-buy offer is requested but has no view, a daily challenge view that is ready
            // stays hidden until the offer's view arrives or its token is disposed.
            if (_currentShowingFeatureId == maxPriorityFeatureId || !IsFeatureViewExist(maxPriorityFeatureId) || string.IsNullOrEmpty(maxPriorityFeatureId))
            {
                return;
            }

            if (!IsCanvasEmpty)
            {
                _canvas.RemoveAllChildren(ComponentRemoveMode.KeepDrawOrder);
            }

            _canvas.AddChild(_featureViewTokenMap[maxPriorityFeatureId].View);
            _currentShowingFeatureId = maxPriorityFeatureId;
        }

        private bool IsCanvasEmpty => IsCanvasExist && _canvas.Children.Count == 0;

        private bool IsCanvasExist => _canvas != null;

        private bool IsFeatureViewExist(string featureId)
        {
            if (!_featureViewTokenMap.ContainsKey(featureId))
            {
                return false;
            }

            return _featureViewTokenMap[featureId].View != null;
        }

        private string GetFeatureIdWithMaxPriority()
        {
            var maxPriority = -1;
            var maxPriorityFeatureId = string.Empty;

            foreach (var tokenInList in _featureViewTokenMap)
            {
                // A feature missing from the priority map counts as 0, so it loses to any
                // configured feature. Among equal priorities, the first one met in dictionary
                // order wins because ties do not replace it. For example, daily challenge (1)
                // beats an unconfigured feature (0).
                var priority = 0;
                if (_featurePriorityMap.ContainsKey(tokenInList.Key))
                {
                    priority = _featurePriorityMap[tokenInList.Key];
                }

                if (maxPriority < priority)
                {
                    maxPriority = priority;
                    maxPriorityFeatureId = tokenInList.Key;
                }
            }

            return maxPriorityFeatureId;
        }
    }
}
