/*
 * Manages one icon slot of the bottom panel by trying the slot's icon items in order until one
 * reports that it is available. Starting creates a controller for the first item. A child that
 * sends FeatureNotAvailableEvent causes the next item's controller to be added. A child that sends
 * FeatureAvailableEvent has its view bubbled up, and every controller created after it is removed.
 * _currentIndex marks the next item to try and moves back as controllers are removed, and the last
 * scoreboard state is cached so that children added later receive it. When no items are left,
 * NoActiveIconsInPositionEvent tells the parent to drop the slot.
 */
using System.Collections.Generic;
using Autofac;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Panels.Bottom.Events;
using BRITEVEX.Arena.Panels.Bottom.Factories;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Segments;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Bottom
{
    public class BottomPanelIconsController : ControllerBase
    {
        /// <summary>
        /// Construction input: Items are the candidates for this slot, in the order they are tried.
        /// Position is the slot number within its side, and GlobalPosition is the number passed on
        /// to the icon factories.
        /// </summary>
        public class Parameters
        {
            public readonly IconItem[] Items;
            public readonly int Position;
            public readonly int GlobalPosition;
            public Parameters(IconItem[] items, int position, int globalPosition)
            {
                Items = items;
                Position = position;
                GlobalPosition = globalPosition;
            }
        }

        /// <summary>
        /// Child controllers in creation order, so a list index follows item order; an item whose
        /// controller came back null leaves no entry.
        /// </summary>
        private readonly System.Collections.Generic.List<Icons.BottomIconControllerBase> _featureControllers;
    
        private readonly IControllerFactory _controllerFactory;
        private readonly Icons.IBottomIconControllersFactory _bottomIconControllersFactory;
        private readonly IUnlockFeatureChecker _featuresService;
        private readonly Icons.IBottomLockIconControllersFactory _bottomLockIconControllerFactory;

        private readonly IconItem[] _items;
        private readonly int _position;
        private readonly int _globalPosition;
        /// <summary>
        /// Index into _items of the next item to try; it only grows in AddNextController and only
        /// shrinks in RemoveUnnecessaryControllers.
        /// </summary>
        private int _currentIndex = 0;
        /// <summary>
        /// Last scoreboard state received, kept so that controllers created later start with it
        /// instead of waiting for the next state event.
        /// </summary>
        private ScoreboardPlaceholderState _currentPanelState;

        public BottomPanelIconsController(Parameters parameters,IControllerFactory controllerFactory, 
            Icons.IBottomIconControllersFactory bottomIconControllersFactory,
            IUnlockFeatureChecker featuresService,
            Icons.IBottomLockIconControllersFactory bottomLockIconControllerFactory)
        {
            _items = parameters.Items;
            _position = parameters.Position;
            _globalPosition = parameters.GlobalPosition;
            _controllerFactory = controllerFactory;
            _bottomIconControllersFactory = bottomIconControllersFactory;
            _featuresService = featuresService;
            _bottomLockIconControllerFactory = bottomLockIconControllerFactory;

            // Capacity is the item count, the most controllers this slot can hold at once.
            this._featureControllers = new System.Collections.Generic.List<Icons.BottomIconControllerBase>(_items.Length);
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // Only the first candidate is created here; later ones are added one at a time as
            // earlier ones report that they are unavailable.
            AddNextController();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void OnViewContextChanged(IViewContext viewContext)
        {
            foreach (var child in _featureControllers)
            {
                child.SetViewContext(viewContext);
            }
        }

        /// <summary>
        /// Creates the controller for the item at _currentIndex and advances the index, recursing
        /// on a null result. For items A, B, C where A yields null, B is the one added; the
        /// recursion depth is at most the number of items left.
        /// </summary>
        private void AddNextController()
        {
            if (!IsHasNextItem)
            {
                // This also fires on start when the slot has no items at all.
                DispatchBubblingEvent(new NoActiveIconsInPositionEvent(_position));
                return;
               
            }

            var controller = CreateControllerForFeature(_items[_currentIndex].IconId);
            _currentIndex++;

            if (controller != null)
            {
               AddFeatureController(controller);
            }
            else
            {
                AddNextController();
            }
        }

        /// <summary>
        /// Order: track the child, attach it, start it, then push the cached scoreboard state so
        /// that it matches its siblings.
        /// </summary>
        private void AddFeatureController(BottomIconControllerBase controller)
        {
            _featureControllers.Add(controller);
            AddController(controller);
            controller.Start();
            controller.UpdateScoreboardState(_currentPanelState);
        }

        private bool IsHasNextItem => _currentIndex < _items.Length;

        /// <summary>
        /// Both feature events return true once handled, the placeholder state event is applied but
        /// returns false, and any other event goes to the base handler.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is FeatureAvailableEvent featureEvent)
            {
                DispatchBubblingEvent(new BottomIconAvailableEvent(featureEvent.View,_position));
                // A sender that is not in the list gives -1 here, so every controller is removed
                // below.
                var controllerIndex = _featureControllers.IndexOf(featureEvent.Sender);
                RemoveUnnecessaryControllers(controllerIndex);
            }
            else if (e is FeatureNotAvailableEvent)
            {
                DispatchBubblingEvent(new BottomIconNotAvailableEvent(_position));
                // The unavailable controller stays in the list, and the next candidate is appended
                // after it.
                AddNextController();
            }
            else if (e is BottomPanelPlaceHolderStateEvent stateEvent)
            {
                UpdateScoreboardState(stateEvent.CurrentState);
                return false;
            }
            else
            {
                return base.HandleEvent(e);
            }

            return true;
        }

        private void UpdateScoreboardState(ScoreboardPlaceholderState currentState)
        {
            _currentPanelState = currentState;
            foreach (var bottomIconControllerBase in _featureControllers)
            {
                bottomIconControllerBase.UpdateScoreboardState(_currentPanelState);
            }
        }

        /// <summary>
        /// Drops the controllers created after the one that became available, walking from the end.
        /// With 3 controllers and index 0 activated, indices 2 and then 1 are removed and
        /// _currentIndex falls by 2.
        /// </summary>
        private void RemoveUnnecessaryControllers(int activatedControllerIndex)
        {
            var lastControllerIndex = _featureControllers.Count - 1;
            if (activatedControllerIndex < lastControllerIndex)
            {
                for (var i = lastControllerIndex; i > activatedControllerIndex; i--)
                {
                    var controller = _featureControllers[i];
                    _featureControllers.Remove(controller);
                    RemoveController(controller);
                    _currentIndex--;

                }
            }
        }

        /// <summary>
        /// Chooses between the lock icon factory and the regular icon factory.
        /// </summary>
        private BottomIconControllerBase CreateControllerForFeature(FeatureIcon iconId)
        {
           // The return value is ignored; on a miss, feature keeps its enum default.
           FeatureIconSegmentMap.FeatureIconMap.TryGetValue(iconId, out var feature);
            // A known feature that is not unlocked gets a lock icon; Unknown features and unlocked
            // ones go to the regular factory.
            if (feature !=  GameFeature.Unknown && !_featuresService.IsFeatureUnlock(feature))
            {
                return _bottomLockIconControllerFactory.CreateControllerForFeature(iconId, ViewContext, _controllerFactory, _globalPosition);
            }

            return _bottomIconControllersFactory.CreateControllerForFeature(iconId, ViewContext, _controllerFactory, _globalPosition);
        }
    }
}
